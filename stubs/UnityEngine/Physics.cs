// Stands in for UnityEngine.Physics queries (Raycast, OverlapSphere, CheckSphere) and Ray/RaycastHit.
// Shapes are tested exactly (box, sphere, capsule; a mesh as its box) on enabled colliders of active objects,
// triggers included, rays starting inside a shape do not hit it. No dynamics, no contacts (so IgnoreCollision
// changes nothing), no messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform
        {
            get
            {
                Rigidbody rb = rigidbody;
                return rb != null ? rb.transform : collider != null ? collider.transform : null;
            }
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static void IgnoreCollision(Collider a, Collider b) { }

        static IEnumerable<Collider> Live(int mask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c != null && c.enabled && c.gameObject.activeInHierarchy && (mask & (1 << c.gameObject.layer)) != 0)
                    yield return c;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool any = false;
            foreach (Collider c in Live(layerMask))
                if (c.Cast(ray, out float t, out Vector3 n) && t <= maxDistance && (!any || t < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = n };
                    any = true;
                }
            return any;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live(layerMask))
                if (c.Touches(position, radius)) found.Add(c);
            return found.ToArray();
        }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
        {
            foreach (Collider c in Live(layerMask))
                if (c.Touches(position, radius)) return true;
            return false;
        }

        // Shape tests in world space; the ray direction is unit length.
        internal static bool RayBox(Ray ray, Vector3 pos, Quaternion rot, Vector3 c, Vector3 half, out float t, out Vector3 n)
        {
            Quaternion inv = Quaternion.Inverse(rot);
            Vector3 o = inv * (ray.origin - pos) - c, d = inv * ray.direction;
            float tin = float.NegativeInfinity, tout = float.PositiveInfinity;
            int axis = -1; float sign = 0f;
            t = 0f; n = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = i == 0 ? half.x : i == 1 ? half.y : half.z;
                if (Math.Abs(di) < 1e-12f) { if (oi < -hi || oi > hi) return false; continue; }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                float s = -1f;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1f; }
                if (t1 > tin) { tin = t1; axis = i; sign = s; }
                if (t2 < tout) tout = t2;
                if (tin > tout) return false;
            }
            if (axis < 0 || tin < 0f) return false;
            t = tin;
            n = rot * new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
            return true;
        }

        internal static bool BoxTouches(Vector3 p, float r, Vector3 pos, Quaternion rot, Vector3 c, Vector3 half)
        {
            Vector3 l = Quaternion.Inverse(rot) * (p - pos) - c;
            Vector3 q = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
            return (l - q).sqrMagnitude <= r * r;
        }

        internal static bool RaySphere(Ray ray, Vector3 c, float r, out float t, out Vector3 n)
        {
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r, h = b * b - cc;
            t = 0f; n = Vector3.zero;
            if (cc <= 0f || h < 0f) return false;
            t = -b - (float)Math.Sqrt(h);
            if (t < 0f) return false;
            n = (ray.GetPoint(t) - c).normalized;
            return true;
        }

        internal static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float l = ab.sqrMagnitude;
            return l < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l);
        }

        internal static bool RayCapsule(Ray ray, Vector3 a, Vector3 b, float r, out float t, out Vector3 n)
        {
            t = 0f; n = Vector3.zero;
            Vector3 ro = ray.origin, rd = ray.direction;
            if ((ro - ClosestOnSegment(ro, a, b)).sqrMagnitude <= r * r) return false;
            float best = float.PositiveInfinity;
            Vector3 ba = b - a, oa = ro - a;
            float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, rd), baoa = Vector3.Dot(ba, oa);
            float A = baba - bard * bard;
            if (baba > 1e-12f && A > 1e-9f)
            {
                float B = baba * Vector3.Dot(rd, oa) - baoa * bard, C = baba * oa.sqrMagnitude - baoa * baoa - r * r * baba, h = B * B - A * C;
                if (h >= 0f)
                {
                    float tc = (-B - (float)Math.Sqrt(h)) / A, y = baoa + tc * bard;
                    if (tc >= 0f && y > 0f && y < baba) best = tc;
                }
            }
            if (RaySphere(ray, a, r, out float ta, out _) && ta < best) best = ta;
            if (RaySphere(ray, b, r, out float tb, out _) && tb < best) best = tb;
            if (float.IsPositiveInfinity(best)) return false;
            t = best;
            Vector3 p = ray.GetPoint(t);
            n = (p - ClosestOnSegment(p, a, b)).normalized;
            return true;
        }
    }
}
