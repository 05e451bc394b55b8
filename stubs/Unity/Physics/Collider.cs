// Stand-in for the Unity engine's Collider, BoxCollider, SphereCollider and CapsuleCollider (UnityEngine), for running the game's scripts without Unity.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        /// <summary>
        /// Nothing reads this flag here, so bounds is computed for a disabled collider too. Unity
        /// reports an empty box for a disabled collider or an inactive game object.
        /// </summary>
        public bool enabled = true;
        public bool isTrigger;

        // World-space axis-aligned box around the shape, from the transform's position, rotation and lossy scale.
        public abstract Bounds bounds { get; }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal Vector3 WorldScale()
        {
            Vector3 s = transform.lossyScale;
            return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
        }

        // AABB of a box given in local space (center unscaled, half extents already scaled).
        internal Bounds OrientedBox(Vector3 localCenter, Vector3 half, Vector3 scale)
        {
            Quaternion r = transform.rotation;
            Vector3 c = transform.position + r * Vector3.Scale(localCenter, scale);
            Vector3 ax = r * new Vector3(half.x, 0f, 0f), ay = r * new Vector3(0f, half.y, 0f), az = r * new Vector3(0f, 0f, half.z);
            Vector3 ext = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(c, ext * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = WorldScale();
                return OrientedBox(center, Vector3.Scale(size, s) * 0.5f, s);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = WorldScale();
                float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
                return new Bounds(transform.position + transform.rotation * Vector3.Scale(center, s), Vector3.one * (2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1; // 0 = X, 1 = Y, 2 = Z axis

        public override Bounds bounds
        {
            get
            {
                Vector3 s = WorldScale();
                float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
                float across = direction == 0 ? Math.Max(s.y, s.z) : direction == 1 ? Math.Max(s.x, s.z) : Math.Max(s.x, s.y);
                float r = radius * across, h = Math.Max(height * along * 0.5f, r);
                Vector3 half = direction == 0 ? new Vector3(h, r, r) : direction == 1 ? new Vector3(r, h, r) : new Vector3(r, r, h);
                return OrientedBox(center, half, s);
            }
        }
    }
}
