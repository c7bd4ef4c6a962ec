// Plain stand-in for the Unity engine (which can't run here): physics without a solver. Rigidbodies keep
// their values (forces change the velocity only), colliders have world bounds for Physics.Raycast, and
// contacts come from the host through Engine.Collide.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which also has VelocityChange (2), this enum offers only three modes.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        Acceleration = 5
    }

    public static class Physics
    {
        static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity { get; set; } = DefaultGravity;

        /// <summary>The nearest enabled collider on an active scene object whose world bounds the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Collider best = null;
            float bestDistance = float.PositiveInfinity;
            foreach (GameObject go in Engine.s_SceneObjects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.m_Components)
                {
                    Collider collider = c as Collider;
                    if (ReferenceEquals(collider, null) || collider.m_Destroyed || !collider.enabled)
                        continue;
                    float distance;
                    // A collider counts as hit when the ray enters its world axis-aligned box, not
                    // its actual shape as in Unity, so a rotated box is hit anywhere inside its
                    // larger enclosing box.
                    if (collider.bounds.IntersectRay(ray, out distance) && distance < bestDistance)
                    {
                        best = collider;
                        bestDistance = distance;
                    }
                }
            }
            if (ReferenceEquals(best, null))
                return false;
            hitInfo = new RaycastHit(best);
            return true;
        }

        internal static void Reset() { gravity = DefaultGravity; }
    }

    /// <summary>
    /// Holds only the collider, while Unity's RaycastHit also reports point, normal and distance.
    /// </summary>
    public struct RaycastHit
    {
        Collider m_Collider;

        internal RaycastHit(Collider collider)
        {
            m_Collider = collider;
        }

        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return ReferenceEquals(m_Collider, null) ? null : m_Collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        /// <summary>
        /// The change lands in velocity at once, whereas Unity applies an added force at the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!isKinematic)
                velocity += Change(force, mode);
        }

        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (!isKinematic)
                angularVelocity += Change(torque, mode);
        }

        /// <summary>
        /// Torque goes through this mass-based formula too, whereas Unity divides torque by the
        /// body's inertia tensor.
        /// </summary>
        Vector3 Change(Vector3 f, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / m;
                default: return f / m * Time.fixedDeltaTime;
            }
        }

        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>World axis-aligned box around the collider's local box (a unit box for a plain Collider).</summary>
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 c = LocalCenter, e = LocalSize * 0.5f;
                Vector3 min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
                Vector3 max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z));
                    Vector3 w = t.TransformPoint(corner);
                    min = new Vector3(Mathf.Min(min.x, w.x), Mathf.Min(min.y, w.y), Mathf.Min(min.z, w.z));
                    max = new Vector3(Mathf.Max(max.x, w.x), Mathf.Max(max.y, w.y), Mathf.Max(max.z, w.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class Collision
    {
        internal Collision(GameObject other, Collider collider, Rigidbody rigidbody, Vector3 relativeVelocity)
        {
            gameObject = other;
            this.collider = collider;
            this.rigidbody = rigidbody;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; private set; }
        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }
        public Vector3 relativeVelocity { get; private set; }
        /// <summary>
        /// Always zero here, where Unity reports the total impulse applied to resolve the contact.
        /// </summary>
        public Vector3 impulse { get { return Vector3.zero; } }
    }

    /// <summary>
    /// connectedBody is only stored: no constraint acts on either body here, unlike Unity's joints.
    /// </summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class CharacterJoint : Joint
    {
    }

    public class SpringJoint : Joint
    {
    }

    public static partial class Engine
    {
        struct Contact
        {
            public GameObject A;
            public GameObject B;
            public Vector3 Direction;
            public float Speed;
            public int Frame;
        }

        static readonly List<Contact> s_Contacts = new List<Contact>();

        /// <summary>
        /// A physics contact: A meets B at the given relative speed. B's non-kinematic Rigidbody (on B or a parent)
        /// is pushed to direction(A to B) * speed. Sends OnTriggerEnter (if either collider is a trigger) or
        /// OnCollisionEnter to the behaviours of both objects; the contact ends (OnCollisionExit) at the end of the
        /// next Step.
        /// </summary>
        public static void Collide(GameObject a, GameObject b, float speed)
        {
            if (ReferenceEquals(a, null) || a.m_Destroyed || ReferenceEquals(b, null) || b.m_Destroyed)
            {
                Debug.LogError("Collide needs two live objects.");
                return;
            }
            Vector3 diff = b.transform.position - a.transform.position;
            Vector3 d = diff.sqrMagnitude < 1e-12f ? Vector3.forward : diff.normalized;
            Rigidbody rbB = b.GetComponentInParentRaw<Rigidbody>();
            if (!ReferenceEquals(rbB, null) && !rbB.isKinematic)
                rbB.velocity = d * speed;
            Collider ca = a.GetComponent<Collider>();
            Collider cb = b.GetComponent<Collider>();
            bool trigger = (!ReferenceEquals(ca, null) && ca.isTrigger) || (!ReferenceEquals(cb, null) && cb.isTrigger);
            // Trigger contacts are never recorded, so no OnTriggerExit follows, unlike Unity.
            if (trigger)
            {
                SendToObject(a, "OnTriggerEnter", typeof(Collider), cb);
                SendToObject(b, "OnTriggerEnter", typeof(Collider), ca);
                return;
            }
            Contact contact = new Contact { A = a, B = b, Direction = d, Speed = speed, Frame = Time.frameCount };
            SendCollision(contact, "OnCollisionEnter");
            s_Contacts.Add(contact);
        }

        static void SendCollision(Contact k, string message)
        {
            SendToObject(k.A, message, typeof(Collision), Describe(k.B, -k.Direction * k.Speed));
            SendToObject(k.B, message, typeof(Collision), Describe(k.A, k.Direction * k.Speed));
        }

        static Collision Describe(GameObject other, Vector3 relativeVelocity)
        {
            return new Collision(other, other.GetComponent<Collider>(), other.GetComponentInParentRaw<Rigidbody>(), relativeVelocity);
        }

        // Physics messages go to the object's own behaviours (disabled ones too, as in Unity).
        static void SendToObject(GameObject go, string message, System.Type argType, object arg)
        {
            // Unity also sends collision messages to the object holding the attached Rigidbody
            // when that is a parent; here only the named object gets them.
            if (go.m_Destroyed || go.m_IsAsset || !go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (!ReferenceEquals(mb, null) && !mb.m_Destroyed && mb.m_Awoken)
                    CallMessage(mb, message, argType, arg);
            }
        }

        static void EndContacts()
        {
            if (s_Contacts.Count == 0)
                return;
            // A contact lasts only until the next frame, and no OnCollisionStay is sent in
            // between, unlike Unity.
            List<Contact> ending = s_Contacts.FindAll(k => k.Frame < Time.frameCount);
            s_Contacts.RemoveAll(k => k.Frame < Time.frameCount);
            foreach (Contact k in ending)
                SendCollision(k, "OnCollisionExit");
        }
    }
}
