// Stands in for UnityEngine's colliders, CharacterController, Rigidbody, joints, ForceMode, Collision and
// ControllerColliderHit. Colliders hold shape data the Physics queries use; Rigidbody holds state only
// (mass 1; no gravity, integration, sleeping or collision response); CharacterController does not move or collide.
// Host part: MeshCollider.localBounds (the mesh's box), CharacterController.velocity setter, the
// Collision and ControllerColliderHit constructors.
using System;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal Vector3 Scale { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
        internal Vector3 World(Vector3 local) => transform.position + transform.rotation * Vector3.Scale(local, transform.lossyScale);
        internal abstract bool Cast(Ray ray, out float t, out Vector3 normal);
        internal abstract bool Touches(Vector3 p, float r);
        public abstract Bounds bounds { get; }

        internal Bounds BoxBounds(Vector3 center, Vector3 size)
        {
            Vector3 h = Vector3.Scale(size * 0.5f, Scale);
            Quaternion q = transform.rotation;
            Vector3 ax = q * new Vector3(h.x, 0f, 0f), ay = q * new Vector3(0f, h.y, 0f), az = q * new Vector3(0f, 0f, h.z);
            return new Bounds(World(center), new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z)) * 2f);
        }
        internal bool BoxCast(Ray ray, Vector3 center, Vector3 size, out float t, out Vector3 n) =>
            Physics.RayBox(ray, transform.position, transform.rotation, Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size * 0.5f, Scale), out t, out n);
        internal bool BoxTouches(Vector3 p, float r, Vector3 center, Vector3 size) =>
            Physics.BoxTouches(p, r, transform.position, transform.rotation, Vector3.Scale(center, transform.lossyScale), Vector3.Scale(size * 0.5f, Scale));

        // Capsule along a local axis (0 = X, 1 = Y, 2 = Z): world end points and radius.
        internal void Capsule(Vector3 center, float radius, float height, int direction, out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = Scale;
            float along = direction == 0 ? s.x : direction == 1 ? s.y : s.z;
            r = radius * (direction == 0 ? Math.Max(s.y, s.z) : direction == 1 ? Math.Max(s.x, s.z) : Math.Max(s.x, s.y));
            float half = Math.Max(0f, height * along * 0.5f - r);
            Vector3 axis = transform.rotation * new Vector3(direction == 0 ? 1f : 0f, direction == 1 ? 1f : 0f, direction == 2 ? 1f : 0f);
            Vector3 c = World(center);
            a = c - axis * half; b = c + axis * half;
        }
        internal Bounds CapsuleBounds(Vector3 center, float radius, float height, int direction)
        {
            Capsule(center, radius, height, direction, out Vector3 a, out Vector3 b, out float r);
            return new Bounds((a + b) * 0.5f, Vector3.Max(a, b) - Vector3.Min(a, b) + Vector3.one * (2f * r));
        }
        internal bool CapsuleCast(Ray ray, Vector3 center, float radius, float height, int direction, out float t, out Vector3 n)
        {
            Capsule(center, radius, height, direction, out Vector3 a, out Vector3 b, out float r);
            return Physics.RayCapsule(ray, a, b, r, out t, out n);
        }
        internal bool CapsuleTouches(Vector3 p, float rr, Vector3 center, float radius, float height, int direction)
        {
            Capsule(center, radius, height, direction, out Vector3 a, out Vector3 b, out float r);
            return (p - Physics.ClosestOnSegment(p, a, b)).magnitude <= r + rr;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => BoxBounds(center, size);
        internal override bool Cast(Ray ray, out float t, out Vector3 n) => BoxCast(ray, center, size, out t, out n);
        internal override bool Touches(Vector3 p, float r) => BoxTouches(p, r, center, size);
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
        public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
        public override Bounds bounds => BoxBounds(localBounds.center, localBounds.size);
        /// <summary>
        /// Raycasts and overlap tests treat the mesh as its localBounds box, whether convex or not.
        /// Hits land on box faces rather than on the mesh's triangles as in Unity.
        /// </summary>
        internal override bool Cast(Ray ray, out float t, out Vector3 n) => BoxCast(ray, localBounds.center, localBounds.size, out t, out n);
        internal override bool Touches(Vector3 p, float r) => BoxTouches(p, r, localBounds.center, localBounds.size);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        float R { get { Vector3 s = Scale; return radius * Math.Max(s.x, Math.Max(s.y, s.z)); } }
        public override Bounds bounds => new Bounds(World(center), Vector3.one * (2f * R));
        internal override bool Cast(Ray ray, out float t, out Vector3 n) => Physics.RaySphere(ray, World(center), R, out t, out n);
        internal override bool Touches(Vector3 p, float r) => (p - World(center)).magnitude <= r + R;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        public override Bounds bounds => CapsuleBounds(center, radius, height, direction);
        internal override bool Cast(Ray ray, out float t, out Vector3 n) => CapsuleCast(ray, center, radius, height, direction, out t, out n);
        internal override bool Touches(Vector3 p, float r) => CapsuleTouches(p, r, center, radius, height, direction);
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public Vector3 velocity { get; set; }
        public override Bounds bounds => CapsuleBounds(center, radius, height, 1);
        internal override bool Cast(Ray ray, out float t, out Vector3 n) => CapsuleCast(ray, center, radius, height, 1, out t, out n);
        internal override bool Touches(Vector3 p, float r) => CapsuleTouches(p, r, center, radius, height, 1);
    }

    /// <summary>
    /// Only two of Unity's modes are defined, with Unity's values; Force and Acceleration are
    /// absent.
    /// </summary>
    public enum ForceMode { Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        /// <summary>
        /// Reads and writes the transform directly, so a new position shows at once. In Unity, a
        /// body's position reaches the transform only when physics next syncs it.
        /// </summary>
        public Vector3 position { get => transform.position; set => transform.position = value; }

        // With mass 1 an impulse and a velocity change add the same.
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
        public bool IsSleeping() => false;
        public void WakeUp() { }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public float breakForce { get; set; } = Mathf.Infinity;
        public bool enablePreprocessing { get; set; } = true;
    }

    public class FixedJoint : Joint { }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider != null ? collider.transform : null;
        public GameObject gameObject => transform != null ? transform.gameObject : null;
    }

    public class ControllerColliderHit
    {
        public ControllerColliderHit(CharacterController controller, Collider collider) { this.controller = controller; this.collider = collider; }
        public CharacterController controller { get; }
        public Collider collider { get; }
        public Transform transform => collider != null ? collider.transform : null;
    }
}
