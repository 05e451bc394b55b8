// Stand-in for Unity's Unity.Mathematics package (float3, quaternion), for running the game's scripts without Unity.
#pragma warning disable CS8981
using System;
using UnityEngine;

namespace Unity.Mathematics
{
    [Serializable]
    public struct float3
    {
        public float x, y, z;

        public float3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static implicit operator Vector3(float3 v) => new Vector3(v.x, v.y, v.z);
        public static implicit operator float3(Vector3 v) => new float3(v.x, v.y, v.z);
    }

    [Serializable]
    public struct quaternion
    {
        UnityEngine.Quaternion q;

        quaternion(UnityEngine.Quaternion q) { this.q = q; }

        // As in the package: forward and up are taken as unit length and not parallel; forward is not normalized.
        public static quaternion LookRotation(float3 forward, float3 up)
        {
            Vector3 f = forward, r = Vector3.Cross(up, f).normalized;
            return new quaternion(UnityEngine.Quaternion.FromBasis(r, Vector3.Cross(f, r), f));
        }

        public static implicit operator UnityEngine.Quaternion(quaternion v) => v.q;
    }
}
