// Stand-in for the Unity engine's Rigidbody, ForceMode and Rigidbody2D (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>
        /// Fixed here, whereas Unity's Rigidbody lets maxAngularVelocity be set per body.
        /// </summary>
        const float MaxAngularVelocity = 7f; // Unity's default maxAngularVelocity

        // Forces are gathered until the next physics step, as in Unity.
        [NonSerialized] Vector3 accel, deltaV, angAccel, deltaW;
        [NonSerialized] bool hasNextRotation;
        [NonSerialized] Quaternion nextRotation;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            Gather(ref accel, ref deltaV, force, mode);
        }

        // Torque in the body's local axes; the inertia is taken as the mass (a unit body).
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            Gather(ref angAccel, ref deltaW, transform.rotation * torque, mode);
        }

        // Applied at the next physics step.
        public void MoveRotation(Quaternion rot)
        {
            nextRotation = rot;
            hasNextRotation = true;
        }

        void Gather(ref Vector3 perSecond, ref Vector3 now, Vector3 f, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: perSecond += f / m; break;
                case ForceMode.Acceleration: perSecond += f; break;
                case ForceMode.Impulse: now += f / m; break;
                default: now += f; break;
            }
        }

        internal void Step(float dt)
        {
            Transform t = transform;
            if (hasNextRotation)
            {
                t.rotation = nextRotation;
                hasNextRotation = false;
            }
            if (!isKinematic)
            {
                velocity += (accel + (useGravity ? Physics.gravity : Vector3.zero)) * dt + deltaV;
                angularVelocity += angAccel * dt + deltaW;
                velocity *= Math.Max(0f, 1f - drag * dt);
                angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
                if (angularVelocity.magnitude > MaxAngularVelocity)
                {
                    angularVelocity = angularVelocity.normalized * MaxAngularVelocity;
                }
                t.position += velocity * dt;
                float w = angularVelocity.magnitude;
                if (w > 0f)
                {
                    t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * t.rotation;
                }
            }
            accel = deltaV = angAccel = deltaW = Vector3.zero;
        }

        // Pushes the body's own solid colliders out of static ones along the axis of least
        // penetration and removes the velocity that points into them.
        internal void PushOut(List<Collider> own, List<Collider> statics)
        {
            foreach (Collider c in own)
            {
                foreach (Collider s in statics)
                {
                    if (Physics.IsIgnored(c, s))
                    {
                        continue;
                    }
                    Bounds a = c.bounds, b = s.bounds;
                    Vector3 o = Vector3.Min(a.max, b.max) - Vector3.Max(a.min, b.min);
                    if (o.x <= 0f || o.y <= 0f || o.z <= 0f)
                    {
                        continue;
                    }
                    Vector3 push;
                    if (o.x <= o.y && o.x <= o.z)
                    {
                        push = new Vector3(a.center.x < b.center.x ? -o.x : o.x, 0f, 0f);
                    }
                    else if (o.y <= o.z)
                    {
                        push = new Vector3(0f, a.center.y < b.center.y ? -o.y : o.y, 0f);
                    }
                    else
                    {
                        push = new Vector3(0f, 0f, a.center.z < b.center.z ? -o.z : o.z);
                    }
                    // The body just stops against the static collider: no friction, no bounciness
                    // from physics materials and no collision messages apply, as they would in
                    // Unity.
                    transform.position += push;
                    if (Vector3.Dot(velocity, push) < 0f)
                    {
                        velocity -= Vector3.Project(velocity, push);
                    }
                }
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }
}
