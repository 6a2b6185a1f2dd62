// Stand-in for the Unity engine's physics, written from what the game's scripts call: bodies move by
// their forces and gravity, rest on solid boxes, and raise OnTriggerEnter; boxes stay axis-aligned.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only None and FreezeAll exist here, with FreezeAll at Unity's value; Unity also has per-axis
    /// position and rotation flags, and Simulate treats any value other than FreezeAll as None.
    /// </summary>
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        internal Vector3 force;

        public void AddForce(Vector3 value)
        {
            force += value;
        }

        public void AddRelativeForce(Vector3 value)
        {
            force += transform.rotation*value;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// There is no center offset as on Unity's BoxCollider, so the box is always centred on the
        /// transform's position.
        /// </summary>
        public Vector3 size = Vector3.one;

        internal Vector3 Min
        {
            get { return transform.position - size/2f; }
        }

        internal Vector3 Max
        {
            get { return transform.position + size/2f; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask {value = mask};
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }
    }

    public static class Physics
    {
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        private static List<BoxCollider> Boxes()
        {
            return GameObject.LiveComponents<BoxCollider>().Where(c => c.enabled).ToList();
        }

        private static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }

        private static Vector3 Along(int axis, float length)
        {
            return new Vector3(axis == 0 ? length : 0, axis == 1 ? length : 0, axis == 2 ? length : 0);
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            return Enumerable.Range(0, 3).All(i => Axis(a.Min, i) < Axis(b.Max, i) && Axis(b.Min, i) < Axis(a.Max, i));
        }

        internal static void Simulate(float deltaTime)
        {
            var boxes = Boxes();
            foreach (var body in GameObject.LiveComponents<Rigidbody>())
            {
                if (!body.isKinematic && body.constraints != RigidbodyConstraints.FreezeAll)
                {
                    body.velocity += (body.force/body.mass + (body.useGravity ? gravity : Vector3.zero))*deltaTime;
                    body.velocity *= Mathf.Clamp01(1 - body.drag*deltaTime);
                    body.transform.position += body.velocity*deltaTime;
                    foreach (var own in boxes.Where(c => !c.isTrigger && c.attachedRigidbody == body))
                    {
                        foreach (var other in boxes.Where(c => !c.isTrigger && c.attachedRigidbody != body))
                        {
                            PushOut(body, own, other);
                        }
                    }
                }
                body.force = Vector3.zero;
            }

            // A trigger pair with a body on one side raises OnTriggerEnter on both objects when it
            // starts to overlap.
            var now = new HashSet<Tuple<Collider, Collider>>();
            foreach (var a in boxes)
            {
                foreach (var b in boxes.Where(b => b != a && (a.isTrigger || b.isTrigger) && Overlap(a, b)))
                {
                    var bodyA = a.attachedRigidbody;
                    if (bodyA != b.attachedRigidbody && (bodyA != null || b.attachedRigidbody != null))
                    {
                        now.Add(Tuple.Create((Collider) a, (Collider) b));
                    }
                }
            }
            // Unity also raises OnTriggerStay and OnTriggerExit for triggers, and OnCollisionEnter
            // for solid contacts; this stub raises only OnTriggerEnter.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                foreach (var behaviour in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Send(behaviour, "OnTriggerEnter", pair.Item2);
                }
            }
            touching = now;
        }

        /// <summary>
        /// Moves the body out along the axis of least overlap and stops it going further in.
        /// </summary>
        private static void PushOut(Rigidbody body, BoxCollider own, BoxCollider other)
        {
            if (!Overlap(own, other))
            {
                return;
            }
            var best = 0;
            var push = float.MaxValue;
            for (var i = 0; i < 3; i++)
            {
                var up = Axis(other.Max, i) - Axis(own.Min, i);
                var down = Axis(other.Min, i) - Axis(own.Max, i);
                var shift = up < -down ? up : down;
                if (Math.Abs(shift) < Math.Abs(push))
                {
                    best = i;
                    push = shift;
                }
            }
            body.transform.position += Along(best, push);
            if (Axis(body.velocity, best)*push < 0)
            {
                body.velocity -= Along(best, Axis(body.velocity, best));
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask)
        {
            hitInfo = new RaycastHit {distance = maxDistance};
            var hit = false;
            // Triggers are always skipped here, whereas Unity's Raycast hits trigger colliders
            // while Physics.queriesHitTriggers keeps its default of true.
            foreach (var box in Boxes().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                // Slab test; a box that holds the origin is not hit.
                double enter = 0, exit = double.MaxValue;
                for (var i = 0; i < 3; i++)
                {
                    var o = Axis(origin, i);
                    var d = Axis(direction, i);
                    if (Math.Abs(d) < 1e-9)
                    {
                        if (o < Axis(box.Min, i) || o > Axis(box.Max, i))
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    var t1 = (Axis(box.Min, i) - o)/d;
                    var t2 = (Axis(box.Max, i) - o)/d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                var inside = Enumerable.Range(0, 3).All(i => Axis(origin, i) > Axis(box.Min, i) && Axis(origin, i) < Axis(box.Max, i));
                if (!inside && enter <= exit && enter <= hitInfo.distance)
                {
                    hit = true;
                    hitInfo.distance = (float) enter;
                    hitInfo.point = origin + direction.normalized*(float) enter;
                }
            }
            return hit;
        }
    }
}
