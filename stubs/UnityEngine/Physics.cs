// Stand-in for Unity physics: Rigidbody holds velocities and moves its transform each fixed step; forces change velocity; colliders and joints hold values; nothing is solved and raycasts find nothing. Collisions reach scripts only through the host's SendMessage.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;

        static Vector3 Change(Vector3 f, ForceMode mode, float mass) => mode switch
        {
            ForceMode.Force => f / mass * Time.deltaTime,
            ForceMode.Impulse => f / mass,
            _ => f
        };
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode, mass); }
        // Inertia is taken as the mass.
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode, mass); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.rotation * torque, mode);

        // Called by the host like a message: moves the transform by the velocities.
        void FixedUpdate()
        {
            if (isKinematic) return;
            float dt = Time.deltaTime;
            transform.position += velocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 0) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }


    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Collider thisCollider { get; set; }
    }

    public class Collision
    {
        // Host-side: the collision as reported to the object hit by `other`.
        public Collision(GameObject other, Vector3 relativeVelocity, params ContactPoint[] contacts)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts ?? new ContactPoint[0];
        }
        public GameObject gameObject { get; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public class Joint : Component
    {
        public float breakForce = float.PositiveInfinity;
    }

    public class HingeJoint : Joint { }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { hit = default; return false; }
    }
}
