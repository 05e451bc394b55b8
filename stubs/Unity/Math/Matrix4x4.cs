// Stand-in for the Unity engine's Matrix4x4 (UnityEngine), for running the game's scripts without Unity.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    // Unity's matrices act on column vectors (M * v); System.Numerics' act on row vectors (v * M),
    // so this keeps the transpose: Unity's a * b is Numerics' b * a, and Unity's [row, col] is its [col, row].
    public struct Matrix4x4 : IEquatable<Matrix4x4>
    {
        N.Matrix4x4 m;

        Matrix4x4(N.Matrix4x4 m) { this.m = m; }

        public static Matrix4x4 identity => new Matrix4x4(N.Matrix4x4.Identity);

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) =>
            new Matrix4x4(N.Matrix4x4.CreateScale(s.x, s.y, s.z) * N.Matrix4x4.CreateFromQuaternion(q.Num) * N.Matrix4x4.CreateTranslation(pos.x, pos.y, pos.z));

        public Vector3 MultiplyPoint3x4(Vector3 p)
        {
            N.Vector3 r = N.Vector3.Transform(new N.Vector3(p.x, p.y, p.z), m);
            return new Vector3(r.X, r.Y, r.Z);
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new Matrix4x4(b.m * a.m);

        public bool Equals(Matrix4x4 o) => m.Equals(o.m);
        public override bool Equals(object o) => o is Matrix4x4 x && Equals(x);
        public override int GetHashCode() => m.GetHashCode();
    }
}
