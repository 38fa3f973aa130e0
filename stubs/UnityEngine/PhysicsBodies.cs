// Stand-in for the Unity engine's Rigidbody, Collider, BoxCollider, SphereCollider, WheelCollider and
// WheelHit (engine stand-in; see README). Physics-lite: a body moves by its velocity, colliders have
// world-aligned bounds, wheels find the ground with a ray; no forces, no contact response.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get; set; }

        // One fixed step: drag slows the body (as Unity applies it), then it moves by its velocity.
        internal void Step(float step)
        {
            if (isKinematic)
            {
                return;
            }
            if (drag > 0f)
            {
                velocity = velocity * Mathf.Clamp01(1f - drag * step);
            }
            transform.position = transform.position + velocity * step;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The Rigidbody on this object or the nearest parent, as Unity attaches it.
        internal Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        // World-aligned bounds of the shape; false for colliders without one here (wheels).
        internal virtual bool GetWorldBounds(out Bounds bounds)
        {
            bounds = new Bounds();
            return false;
        }

        // Bounds of a box (local center and size) under this transform's rotation and lossy scale.
        internal Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion r = t.rotation;
            Vector3 c = t.position + r * Vector3.Scale(center, s);
            Vector3 ax = r * new Vector3(Mathf.Abs(size.x * s.x) * 0.5f, 0f, 0f);
            Vector3 ay = r * new Vector3(0f, Mathf.Abs(size.y * s.y) * 0.5f, 0f);
            Vector3 az = r * new Vector3(0f, 0f, Mathf.Abs(size.z * s.z) * 0.5f);
            Vector3 e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Bounds(c, e * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool GetWorldBounds(out Bounds bounds)
        {
            bounds = WorldBox(center, size);
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool GetWorldBounds(out Bounds bounds)
        {
            Vector3 s = transform.lossyScale;
            float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 c = transform.position + transform.rotation * Vector3.Scale(center, s);
            bounds = new Bounds(c, Vector3.one * (2f * radius * scale));
            return true;
        }
    }

    public struct WheelHit
    {
        public Vector3 point { get; internal set; }
    }

    public class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float suspensionDistance { get; set; } = 0.3f;
        public float forceAppPointDistance { get; set; }
        public float mass { get; set; } = 20f;
        public float wheelDampingRate { get; set; } = 0.25f;
        public float steerAngle { get; set; }

        // A wheel rolling without slip: turns per minute at the body's speed along the wheel.
        public float rpm
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                if (body == null || radius <= 0f)
                {
                    return 0f;
                }
                float along = Vector3.Dot(body.velocity, transform.forward);
                return along / (2f * Mathf.PI * radius) * 60f;
            }
        }

        public bool isGrounded
        {
            get
            {
                WheelHit hit;
                return GetGroundHit(out hit);
            }
        }

        // The suspension ray: down from the wheel's transform over the travel plus the radius,
        // past triggers and the car's own colliders.
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            RaycastHit ray;
            if (!Physics.Cast(transform.position, -transform.up, suspensionDistance + radius, -1, attachedRigidbody, false, out ray))
            {
                return false;
            }
            hit.point = ray.point;
            return true;
        }
    }
}
