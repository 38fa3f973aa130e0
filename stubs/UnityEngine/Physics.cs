// Stand-in for the Unity engine's Physics, RaycastHit, LayerMask, Collision and ContactPoint
// (engine stand-in; see README). Physics-lite: Simulate moves bodies and raises the trigger and
// collision messages between overlapping world bounds; Raycast tests rays against those bounds.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit
    {
        private Collider m_Collider;

        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            m_Collider = collider;
            this.point = point;
            this.distance = distance;
        }

        public Vector3 point { get; private set; }
        public float distance { get; private set; }
        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }

        // The body's transform when the collider belongs to one, as in Unity.
        public Transform transform
        {
            get
            {
                Rigidbody body = rigidbody;
                return body != null ? body.transform : m_Collider != null ? m_Collider.transform : null;
            }
        }
    }

    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Collider otherCollider)
        {
            this.point = point;
            this.otherCollider = otherCollider;
        }

        public Vector3 point { get; private set; }
        public Collider otherCollider { get; private set; }
    }

    // What one side of a collision is told about the other side.
    public class Collision
    {
        internal Collision(Collider other, ContactPoint[] contacts)
        {
            collider = other;
            this.contacts = contacts;
        }

        public Collider collider { get; private set; }
        public ContactPoint[] contacts { get; private set; }

        public Transform transform
        {
            get
            {
                Rigidbody body = collider.attachedRigidbody;
                return body != null ? body.transform : collider.transform;
            }
        }

        public GameObject gameObject
        {
            get { return transform.gameObject; }
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers; other names take the next free user layer (8 and up) on first use.
        private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI",
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null };

        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask;
            mask.m_Mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int index = Array.IndexOf(s_Names, layerName);
            if (index >= 0)
            {
                return index;
            }
            for (int i = 8; i < s_Names.Length; i++)
            {
                if (s_Names[i] == null)
                {
                    s_Names[i] = layerName;
                    return i;
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Physics
    {
        // Pairs of colliders that overlapped after the last step (value: true for a trigger pair).
        private static Dictionary<Pair, bool> s_Touching = new Dictionary<Pair, bool>();

        private struct Pair : IEquatable<Pair>
        {
            public readonly Collider A;
            public readonly Collider B;

            public Pair(Collider a, Collider b)
            {
                A = a;
                B = b;
            }

            public bool Equals(Pair o)
            {
                return (ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B)) || (ReferenceEquals(A, o.B) && ReferenceEquals(B, o.A));
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }

        private struct Shape
        {
            public Collider Collider;
            public Rigidbody Body;
            public Bounds Bounds;
        }

        // The colliders taking part now: enabled, on active live objects, with a shape.
        private static List<Shape> LiveShapes(bool withBodies)
        {
            List<Shape> list = new List<Shape>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                Bounds b;
                if (c.enabled && c.GetWorldBounds(out b))
                {
                    list.Add(new Shape { Collider = c, Body = withBodies ? c.attachedRigidbody : null, Bounds = b });
                }
            }
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask, null, true, out hitInfo);
        }

        // Nearest hit along the ray within maxDistance on the mask's layers. A ray starting inside
        // a collider does not hit it (as in Unity). ignoreBody's own colliders are passed by.
        internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Rigidbody ignoreBody, bool hitTriggers, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            if (direction.sqrMagnitude < 1e-12f)
            {
                return false;
            }
            Ray ray = new Ray(origin, direction);
            bool found = false;
            float best = maxDistance;
            foreach (Shape s in LiveShapes(ignoreBody != null))
            {
                if ((layerMask & (1 << s.Collider.gameObject.layer)) == 0 || (!hitTriggers && s.Collider.isTrigger)
                    || (ignoreBody != null && s.Body == ignoreBody) || s.Bounds.Contains(origin))
                {
                    continue;
                }
                float d;
                if (s.Bounds.IntersectRay(ray, out d) && d <= best)
                {
                    Vector3 p = ray.GetPoint(d);
                    hitInfo = new RaycastHit(s.Collider, p, d);
                    best = d;
                    found = true;
                }
            }
            return found;
        }

        // One physics step, run by the frame loop after each FixedUpdate round.
        public static void Simulate(float step)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.Step(step);
            }

            // Colliders on a body first: every pair with at least one body is looked at once.
            List<Shape> shapes = LiveShapes(true);
            shapes.Sort((x, y) => (x.Body == null ? 1 : 0) - (y.Body == null ? 1 : 0));
            Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
            HashSet<Collider> live = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
            foreach (Shape s in shapes)
            {
                live.Add(s.Collider);
            }
            for (int i = 0; i < shapes.Count && shapes[i].Body != null; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i];
                    Shape b = shapes[j];
                    if (ReferenceEquals(a.Body, b.Body) || !a.Bounds.Intersects(b.Bounds))
                    {
                        continue;
                    }
                    bool trigger = a.Collider.isTrigger || b.Collider.isTrigger;
                    // Solid contacts need a body the physics moves (kinematic ones do not collide).
                    bool dynamic = !a.Body.isKinematic || (b.Body != null && !b.Body.isKinematic);
                    if (trigger || dynamic)
                    {
                        now[new Pair(a.Collider, b.Collider)] = trigger;
                    }
                }
            }

            Dictionary<Pair, bool> before = s_Touching;
            s_Touching = now;
            // A pair that ends because a side was destroyed, disabled or deactivated sends nothing.
            foreach (KeyValuePair<Pair, bool> kv in before)
            {
                bool still;
                if (!now.TryGetValue(kv.Key, out still) || still != kv.Value)
                {
                    if (live.Contains(kv.Key.A) && live.Contains(kv.Key.B))
                    {
                        Raise(kv.Key, kv.Value, kv.Value ? "OnTriggerExit" : "OnCollisionExit", false);
                    }
                }
            }
            foreach (KeyValuePair<Pair, bool> kv in now)
            {
                bool was;
                bool stay = before.TryGetValue(kv.Key, out was) && was == kv.Value;
                if (!stay)
                {
                    Raise(kv.Key, kv.Value, kv.Value ? "OnTriggerEnter" : "OnCollisionEnter", true);
                }
                else if (kv.Value)
                {
                    Raise(kv.Key, true, "OnTriggerStay", true);
                }
            }
        }

        private static void Raise(Pair pair, bool trigger, string message, bool touching)
        {
            Tell(pair.A, pair.B, trigger, message, touching);
            Tell(pair.B, pair.A, trigger, message, touching);
        }

        // The message goes to the collider's object and to its body's object if that is another one;
        // each is given the other side.
        private static void Tell(Collider self, Collider other, bool trigger, string message, bool touching)
        {
            if (self == null || other == null)
            {
                return;
            }
            object arg = other;
            if (!trigger)
            {
                Bounds a;
                Bounds b;
                ContactPoint[] contacts = new ContactPoint[0];
                if (touching && self.GetWorldBounds(out a) && other.GetWorldBounds(out b))
                {
                    Vector3 lo = Vector3.Max(a.min, b.min);
                    Vector3 hi = Vector3.Min(a.max, b.max);
                    contacts = new[] { new ContactPoint((lo + hi) * 0.5f, other) };
                }
                arg = new Collision(other, contacts);
            }
            GameObject go = self.gameObject;
            Rigidbody body = self.attachedRigidbody;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != go && body.gameObject != null)
            {
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
