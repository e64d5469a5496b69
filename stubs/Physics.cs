// Stand-in for Unity's engine (UnityEngine), written for this project; it is not Unity's code.
// Plain physics: axis-aligned boxes, rigidbodies that move by their velocity, rays and contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each Step moves rigidbodies, tests their colliders' boxes against every other box and sends
    /// enter messages through Engine.Send. Raycast walks the same boxes with a slab test.
    /// </summary>
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 Min { get { return transform.position; } }
        internal virtual Vector3 Max { get { return transform.position; } }
    }

    // A box of size around the object's position; rotation and scale are not applied.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Min { get { return transform.position - size * 0.5f; } }
        internal override Vector3 Max { get { return transform.position + size * 0.5f; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Mass is ignored here: Force acts as Acceleration and Impulse as VelocityChange,
            // unlike Unity, which divides Force and Impulse by the body's mass.
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider ? collider.gameObject.rigidbody : null; } }
    }

    public static class Physics
    {
        static HashSet<long> touching = new HashSet<long>();

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            for (int i = 0; i < 3; i++) if (amax[i] <= bmin[i] || bmax[i] <= amin[i]) return false;
            return true;
        }

        // Moves the rigidbodies, then tells each pair of boxes that starts to overlap (one of them with
        // a Rigidbody): OnTriggerEnter when either is a trigger, else OnCollisionEnter.
        internal static void Step(float dt)
        {
            // Bodies move only by their velocity here, with no gravity and no push-apart on
            // contact, unlike Unity's rigidbodies.
            foreach (var body in Engine.Components<Rigidbody>())
                body.transform.position += body.velocity * dt;
            var all = Engine.Components<Collider>();
            var now = new HashSet<long>();
            var entered = new List<Collider[]>();
            foreach (var a in all.Where(c => c.gameObject.rigidbody))
                foreach (var b in all.Where(b => b != a && Overlap(a, b)))
                {
                    long key = (long)System.Math.Min(a.id, b.id) << 32 | (uint)System.Math.Max(a.id, b.id);
                    if (now.Add(key) && !touching.Contains(key)) entered.Add(new[] { a, b });
                }
            touching = now;
            foreach (var pair in entered)
                for (int side = 0; side < 2; side++)
                {
                    Collider self = pair[side], other = pair[1 - side];
                    if (!self || !other) continue;
                    object message = other;
                    if (!self.isTrigger && !other.isTrigger)
                    {
                        var contact = new ContactPoint { point = (self.transform.position + other.transform.position) * 0.5f };
                        contact.normal = (self.transform.position - other.transform.position).normalized;
                        message = new Collision { collider = other, contacts = new[] { contact } };
                    }
                    Engine.Send(new[] { self.gameObject }, message is Collision ? "OnCollisionEnter" : "OnTriggerEnter",
                        message, SendMessageOptions.DontRequireReceiver);
                }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Raycast(origin, direction, out hitInfo, distance, -1);
        }

        // The nearest box the ray enters within distance; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = distance;
            foreach (var c in Engine.Components<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.Min, max = c.Max, normal = Vector3.zero;
                float enter = 0, exit = float.MaxValue;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (System.Math.Abs(dir[i]) < 1e-8f) { miss = origin[i] < min[i] || origin[i] > max[i]; continue; }
                    float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i], side = -1;
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; side = 1; }
                    if (t1 > enter) { enter = t1; normal = Vector3.zero; normal[i] = side; }
                    exit = System.Math.Min(exit, t2);
                    miss = enter > exit;
                }
                if (miss || normal == Vector3.zero || enter > best) continue;
                best = enter;
                hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = c };
            }
            return hitInfo.collider;
        }
    }
}
