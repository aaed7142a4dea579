// Stand-in for Unity's physics (the Unity engine is not rebuilt; nothing is simulated): bodies and colliders
// keep what the scripts set; casts and overlaps find nothing, so contact messages come only from a caller.
// Host-only: colliders a host puts in Physics.HostWorld are found by the sphere overlaps (OverlapSphere, CheckSphere);
// a 2D cast hits what a host names in Physics2D.hostHit; a CharacterController is grounded only when the host
// says so (HostSetGrounded), there being no floor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float mass { get; set; } = 1f;

        public float drag { get; set; }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public Vector3 centerOfMass { get; set; }

        public int solverIterationCount { get; set; } = 6;

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Collider c = GetComponentInChildren<Collider>();
            // Uses the first collider found on this object or its children and falls back to the
            // transform position; Unity measures against the colliders attached to the body.
            return c != null ? c.ClosestPointOnBounds(position) : transform.position;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                // Velocity changes at once, with Force scaled by fixedDeltaTime; Unity gathers
                // forces and applies them at the next physics step.
                default: velocity += force / mass * Time.fixedDeltaTime; break;
            }
        }

        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

        /// <summary>
        /// The mode is ignored, and the torque is divided by mass rather than by the inertia tensor
        /// and applied at once; Unity honours both.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += torque / mass; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            // Here upwardsModifier adds an upward vector to the push direction; Unity instead
            // treats the centre as lying that far below its real position.
            AddForce((away.normalized + Vector3.up * upwardsModifier).normalized * explosionForce * falloff, mode);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>
        /// A box at the transform with the lossy scale as its size. SphereCollider does not
        /// override it, so its radius and center are ignored, unlike Unity's bounds, which follow
        /// the shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        /// <summary>
        /// A point on the bounds box, not on the collider's shape as in Unity.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return ClosestPoint(position); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Moves by what it is asked to move; with no world to collide with, it is never grounded.</summary>
    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }

        public bool isGrounded { get; private set; }

        /// <summary>Host only (not Unity's surface): stands the controller on a floor, or not.</summary>
        public void HostSetGrounded(bool grounded) { isGrounded = grounded; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public Vector3 center { get; set; }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            transform.position += motion;
            velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
            return CollisionFlags.None;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }

        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; set; }

        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        /// <summary>
        /// Empty unless the caller fills it; Unity supplies the contact points of the collision.
        /// </summary>
        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }

    public struct Plane
    {
        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Plane(Vector3 inNormal, Vector3 inPoint) : this()
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            float toPlane = -Vector3.Dot(ray.origin, normal) - distance;
            if (Math.Abs(along) < 1e-6f) { enter = 0f; return false; }
            enter = toPlane / along;
            return enter > 0f;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider { get; set; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }

        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask = DefaultRaycastLayers) { return false; }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return new RaycastHit[0];
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return new RaycastHit[0]; }

        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return new RaycastHit[0];
        }

        /// <summary>Host-only (not Unity's surface): colliders a host puts in the world. The sphere overlaps find those
        /// that live, are enabled and active, lie on a layer of the mask and whose bounds meet the sphere.</summary>
        public static readonly List<Collider> HostWorld = new List<Collider>();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            // queryTriggerInteraction is ignored, so trigger colliders are found even when the
            // caller asks to ignore them, unlike Unity.
            return HostWorld.FindAll(c => c != null && c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0
                && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return new Collider[0];
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return OverlapSphere(position, radius, layerMask).Length > 0;
        }
    }

    public static class Physics2D
    {
        /// <summary>Host only: the 2D collider that the coming casts hit (null: they find nothing), as a test's finger on it.</summary>
        public static Collider2D hostHit;

        /// <summary>
        /// Every argument is ignored: origin, direction, distance and mask do not change which
        /// collider is hit.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = Physics.DefaultRaycastLayers) { return new RaycastHit2D { collider = hostHit }; }
    }
}
