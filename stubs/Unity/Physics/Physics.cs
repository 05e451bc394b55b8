// Stand-in for the Unity engine's Physics, RaycastHit and LayerMask (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        // Unity's built-in layers, then the game's own from 8 on.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Inanimate Object", "Player" };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);

    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2); // all but "Ignore Raycast"
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider a, b;
            public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
            public bool Equals(Pair p) => ((object)a == p.a && (object)b == p.b) || ((object)a == p.b && (object)b == p.a);
            public override bool Equals(object o) => o is Pair p && Equals(p);
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }

        static readonly HashSet<Pair> ignored = new HashSet<Pair>();
        static List<Pair> touching = new List<Pair>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore)
            {
                ignored.Add(new Pair(collider1, collider2));
            }
            else
            {
                ignored.Remove(new Pair(collider1, collider2));
            }
        }

        internal static bool IsIgnored(Collider a, Collider b) => ignored.Count > 0 && ignored.Contains(new Pair(a, b));

        // Forgets ignored pairs and trigger contacts (for EngineHost.Reset).
        internal static void Clear()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, maxDistance, layerMask).Count > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        // As Unity gives them, in no particular order: here the order the colliders are found in.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, maxDistance, layerMask, false).ToArray();
        }

        // Hits on enabled colliders' world bounds (triggers included), nearest first unless unsorted.
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, bool sorted = true)
        {
            var hits = new List<RaycastHit>();
            float len = direction.magnitude;
            if (len < 1e-6f)
            {
                return hits;
            }
            Vector3 d = direction / len;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                int layer = c.gameObject.layer;
                if (!c.enabled || (layerMask & (1 << layer)) == 0)
                {
                    continue;
                }
                // Each collider is tested as its world bounds box, so spheres, capsules, meshes
                // and rotated boxes are hit wherever that box is, unlike Unity, which tests the
                // collider's own shape.
                Bounds b = c.bounds;
                float tIn = float.NegativeInfinity, tOut = float.PositiveInfinity;
                Vector3 n = Vector3.zero;
                if (Slab(origin.x, d.x, b.min.x, b.max.x, Vector3.right, ref tIn, ref tOut, ref n)
                    && Slab(origin.y, d.y, b.min.y, b.max.y, Vector3.up, ref tIn, ref tOut, ref n)
                    && Slab(origin.z, d.z, b.min.z, b.max.z, Vector3.forward, ref tIn, ref tOut, ref n)
                    && tIn >= 0f && tIn <= maxDistance)
                {
                    hits.Add(new RaycastHit { point = origin + d * tIn, normal = n, distance = tIn, collider = c });
                }
            }
            if (sorted)
            {
                hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            }
            return hits;
        }

        static bool Slab(float o, float d, float lo, float hi, Vector3 axis, ref float tIn, ref float tOut, ref Vector3 n)
        {
            if (Math.Abs(d) < 1e-9f)
            {
                return o >= lo && o <= hi;
            }
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            Vector3 n1 = -axis;
            if (t1 > t2)
            {
                (t1, t2) = (t2, t1);
                n1 = axis;
            }
            if (t1 > tIn)
            {
                tIn = t1;
                n = n1;
            }
            tOut = Math.Min(tOut, t2);
            return tIn <= tOut;
        }

        // One fixed step: rigidbodies, push-out from static colliders, then trigger messages.
        public static void Simulate(float step)
        {
            var live = new List<Collider>();
            var statics = new List<Collider>();
            var owned = new Dictionary<Rigidbody, List<Collider>>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled)
                {
                    continue;
                }
                live.Add(c);
                if (c.isTrigger)
                {
                    continue;
                }
                Rigidbody rb = c.attachedRigidbody;
                if (rb == null)
                {
                    statics.Add(c);
                }
                else
                {
                    if (!owned.TryGetValue(rb, out List<Collider> list))
                    {
                        owned[rb] = list = new List<Collider>();
                    }
                    list.Add(c);
                }
            }
            // Non-kinematic bodies are only pushed out of colliders that have no Rigidbody, so
            // bodies pass through each other and no OnCollision message is sent; Unity also
            // resolves contacts between bodies and sends OnCollisionEnter, Stay and Exit.
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                rb.Step(step);
                if (!rb.isKinematic && owned.TryGetValue(rb, out List<Collider> own))
                {
                    rb.PushOut(own, statics);
                }
            }
            foreach (Rigidbody2D rb2 in Object.FindObjectsOfType<Rigidbody2D>())
            {
                // A Rigidbody2D here only moves by its velocity, with no gravity or collisions,
                // while in Unity it is moved by the separate 2D physics and not by
                // Physics.Simulate.
                rb2.transform.position += new Vector3(rb2.velocity.x, rb2.velocity.y, 0f) * step;
            }
            UpdateTriggers(live);
        }

        // Enter / Stay for overlapping pairs where one is a trigger (colliders of one Rigidbody
        // excepted), Exit for pairs that stopped overlapping or whose collider went away.
        static void UpdateTriggers(List<Collider> live)
        {
            int n = live.Count;
            var box = new Bounds[n];
            var body = new Rigidbody[n];
            for (int i = 0; i < n; i++)
            {
                box[i] = live[i].bounds;
                body[i] = live[i].attachedRigidbody;
            }
            var now = new List<Pair>();
            var nowSet = new HashSet<Pair>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = live[i], b = live[j];
                    // A pair reports even when neither collider has a Rigidbody, and overlap is
                    // judged on bounds boxes; Unity sends trigger messages only when at least one
                    // of the two has a Rigidbody.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject
                        || (body[i] != null && body[i] == body[j]) || !box[i].Intersects(box[j]) || IsIgnored(a, b))
                    {
                        continue;
                    }
                    var p = new Pair(a, b);
                    now.Add(p);
                    nowSet.Add(p);
                }
            }
            List<Pair> old = touching;
            var before = new HashSet<Pair>(old);
            touching = now;
            foreach (Pair p in now)
            {
                Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (Pair p in old)
            {
                if (!nowSet.Contains(p))
                {
                    Send(p, "OnTriggerExit");
                }
            }
        }

        static void Send(Pair p, string message)
        {
            Tell(p.a, p.b, message);
            Tell(p.b, p.a, message);
        }

        static void Tell(Collider self, Collider other, string message)
        {
            if (self == null)
            {
                return;
            }
            GameObject go = self.gameObject;
            go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go)
            {
                rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
