// Stand-in for the Unity engine's physics, plain: gravity, forces, velocity, kinematic bodies, joints
// that keep a body's offset to their connected body, and colliders as axis-aligned boxes whose
// overlaps send OnTriggerEnter/Stay/Exit and whose blocked moves send OnCollisionEnter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>
        /// angularVelocity is never applied here; Unity turns non-kinematic bodies by it.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        internal Vector3 force;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 f) => force += f;
    }

    public class Joint : Component
    {
        Rigidbody _connected;
        internal Vector3 offset;
        public Vector3 axis, anchor;

        /// <summary>The body keeps the offset to it that it has when this is set.</summary>
        public Rigidbody connectedBody
        {
            get => _connected;
            set
            {
                _connected = value;
                // The stub pins the body at this offset and ignores axis and anchor; Unity's
                // joints are simulated constraints that let the body swing.
                if (value) offset = transform.position - value.position;
            }
        }
    }

    public class CharacterJoint : Joint { }

    public class HingeJoint : Joint { }

    /// <summary>An axis-aligned box.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal Vector3 Min => Middle - Half;
        internal Vector3 Max => Middle + Half;
        Vector3 Middle => transform.position + transform.TransformVector(center);
        /// <summary>
        /// Rotation only turns the size vector, whose absolute values form the box; Unity's
        /// BoxCollider is an oriented box that turns with its transform.
        /// </summary>
        Vector3 Half
        {
            get
            {
                Vector3 s = transform.TransformVector(size);
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2f;
            }
        }

        internal bool Overlaps(Collider o)
        {
            const float skin = 1e-4f;
            Vector3 min = Min, max = Max, otherMin = o.Min, otherMax = o.Max;
            for (int a = 0; a < 3; a++)
            {
                if (min[a] >= otherMax[a] - skin || max[a] <= otherMin[a] + skin) return false;
            }
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        internal Collision(GameObject other) { gameObject = other; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

        static (Collider, Collider) Pair(Collider a, Collider b) =>
            RuntimeHelpers.GetHashCode(a) < RuntimeHelpers.GetHashCode(b) ? (a, b) : (b, a);

        internal static void Step(float dt)
        {
            List<Collider> colliders = Host.Live<Collider>();
            var contacts = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in Host.Live<Rigidbody>())
            {
                Joint joint = body.gameObject.components.OfType<Joint>().FirstOrDefault(j => j.connectedBody);
                if (joint != null)
                {
                    body.position = joint.connectedBody.position + joint.offset;
                    continue;
                }
                if (body.isKinematic)
                {
                    body.force = Vector3.zero;
                    continue;
                }
                body.velocity += ((body.useGravity ? gravity : Vector3.zero) + body.force / body.mass) * dt;
                body.force = Vector3.zero;
                List<Collider> own = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
                List<Collider> others = colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body).ToList();
                for (int a = 0; a < 3; a++)
                {
                    float d = body.velocity[a] * dt;
                    if (d == 0) continue;
                    var before = Overlapping(own, others);
                    Vector3 p = body.position;
                    p[a] += d;
                    body.position = p;
                    float back = 0;
                    foreach (var (mine, other) in Overlapping(own, others).Except(before))
                    {
                        back = Math.Max(back, d > 0 ? mine.Max[a] - other.Min[a] : other.Max[a] - mine.Min[a]);
                        contacts.Add(Pair(mine, other));
                    }
                    if (back > 0)
                    {
                        // A moving body stops where it touches what it ran into.
                        p[a] -= Math.Sign(d) * back;
                        body.position = p;
                        Vector3 v = body.velocity;
                        // Only the blocked axis's velocity is zeroed, and no friction slows
                        // sliding, unlike Unity's default contact friction.
                        v[a] = 0;
                        body.velocity = v;
                    }
                }
            }
            // Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay and
            // OnCollisionExit.
            foreach (var (a, b) in contacts.Except(touching).ToList())
            {
                a.gameObject.Send("OnCollisionEnter", new Collision(b.gameObject));
                b.gameObject.Send("OnCollisionEnter", new Collision(a.gameObject));
            }
            touching = contacts;

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody || b.attachedRigidbody)
                        && a.attachedRigidbody != b.attachedRigidbody && a.Overlaps(b))
                    {
                        now.Add(Pair(a, b));
                    }
                }
            }
            foreach (var (a, b) in now)
            {
                if (!inside.Contains((a, b))) Trigger("OnTriggerEnter", a, b);
                Trigger("OnTriggerStay", a, b);
            }
            foreach (var (a, b) in inside.Except(now).ToList())
            {
                // Objects destroyed or switched off leave without a message, as in the engine.
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) Trigger("OnTriggerExit", a, b);
            }
            inside = now;
        }

        static void Trigger(string message, Collider a, Collider b)
        {
            a.gameObject.Send(message, b);
            b.gameObject.Send(message, a);
        }

        static List<(Collider, Collider)> Overlapping(List<Collider> own, List<Collider> others) =>
            (from m in own from o in others where m.Overlaps(o) select (m, o)).ToList();
    }
}
