// A stand-in for the Unity engine: flat physics in x and y with axis-aligned boxes. Rigidbodies move
// by their velocity and are stopped by solid colliders; contacts and overlaps send the collision and
// trigger messages; Raycast finds the nearest box a ray enters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionZ = 8
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        /// <summary>
        /// Step reads only linearVelocity: angularVelocity, freezeRotation and constraints have no
        /// effect here, and no gravity is applied, unlike a Unity Rigidbody.
        /// </summary>
        public Vector3 angularVelocity;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static Dictionary<(int, int), (Collider, Collider)> contacts = new Dictionary<(int, int), (Collider, Collider)>();
        static Dictionary<(int, int), (Collider, Collider)> overlaps = new Dictionary<(int, int), (Collider, Collider)>();

        /// <summary>Those layers neither block nor touch each other.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(key); else ignored.Remove(key);
        }

        static bool Ignored(Collider a, Collider b) =>
            ignored.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)));

        /// <summary>
        /// The nearest enabled collider on an active object that the ray enters within maxDistance;
        /// a collider holding the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector2 dir = ((Vector2)direction).normalized;
            if (dir == Vector2.zero) return false;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                Box b = Box.Of(c, c.transform.position);
                if (b.Holds(origin)) continue;
                float t = b.Enter(origin, dir);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return best < float.MaxValue;
        }

        internal static void Clear()
        {
            contacts.Clear();
            overlaps.Clear();
        }

        static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);

        static (int, int) Key(Collider a, Collider b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        /// <summary>Moves the bodies, then sends collision and trigger messages for this frame.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders().ToList();
            var now_contacts = new Dictionary<(int, int), (Collider, Collider)>();
            foreach (Rigidbody rb in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
            {
                Vector3 delta = rb.linearVelocity * Time.deltaTime;
                if (delta.x == 0 && delta.y == 0) continue;
                Vector3 from = rb.transform.position, to = from + new Vector3(delta.x, delta.y, 0);
                var blockers = new List<(Collider, Collider)>();
                foreach (Collider mine in all.Where(c => c.gameObject == rb.gameObject && !c.isTrigger))
                {
                    Box was = Box.Of(mine, from), will = Box.Of(mine, to);
                    foreach (Collider other in all)
                    {
                        if (other.isTrigger || other.gameObject == rb.gameObject || Ignored(mine, other)) continue;
                        Box b = Box.Of(other, other.transform.position);
                        if (will.Overlaps(b) && !was.Overlaps(b)) blockers.Add((mine, other));
                    }
                }
                // Any blocker cancels the whole move, so a body pushing diagonally into a wall
                // stops instead of sliding along it as Unity's solver would let it.
                if (blockers.Count == 0) rb.transform.position = to;
                foreach (var pair in blockers) now_contacts[Key(pair.Item1, pair.Item2)] = pair;
            }
            Dispatch(contacts, now_contacts, "OnCollision", other => new Collision { collider = other });
            contacts = now_contacts;

            var now_overlaps = new Dictionary<(int, int), (Collider, Collider)>();
            foreach (Collider a in all.Where(c => c.GetComponent<Rigidbody>() != null))
            {
                Box ba = Box.Of(a, a.transform.position);
                foreach (Collider b in all)
                {
                    if (b.gameObject == a.gameObject || !(a.isTrigger || b.isTrigger) || Ignored(a, b)) continue;
                    if (ba.Overlaps(Box.Of(b, b.transform.position))) now_overlaps[Key(a, b)] = (a, b);
                }
            }
            Dispatch(overlaps, now_overlaps, "OnTrigger", other => other);
            overlaps = now_overlaps;
        }

        // Enter for new pairs, Stay for lasting ones, Exit for parted ones whose objects still exist;
        // each side is told of the other.
        static void Dispatch(Dictionary<(int, int), (Collider, Collider)> before, Dictionary<(int, int), (Collider, Collider)> now,
            string prefix, Func<Collider, object> arg)
        {
            foreach (var kv in now)
            {
                string message = prefix + (before.ContainsKey(kv.Key) ? "Stay" : "Enter");
                Send(kv.Value.Item1, kv.Value.Item2, message, arg);
            }
            foreach (var kv in before)
            {
                if (!now.ContainsKey(kv.Key)) Send(kv.Value.Item1, kv.Value.Item2, prefix + "Exit", arg);
            }
        }

        static void Send(Collider a, Collider b, string message, Func<Collider, object> arg)
        {
            if (a.gameObject.destroyed || b.gameObject.destroyed) return;
            Engine.SendAll(a.gameObject, message, arg(b));
            Engine.SendAll(b.gameObject, message, arg(a));
        }

        struct Box
        {
            float min_x, min_y, max_x, max_y;

            public static Box Of(Collider c, Vector3 position)
            {
                var box = c as BoxCollider;
                Vector3 center = position + (box != null ? box.center : Vector3.zero);
                // A collider other than BoxCollider counts as a unit box at its object's position,
                // whatever its real shape would be in Unity.
                Vector3 half = (box != null ? box.size : new Vector3(1, 1, 1)) / 2f;
                return new Box { min_x = center.x - half.x, max_x = center.x + half.x, min_y = center.y - half.y, max_y = center.y + half.y };
            }

            public bool Overlaps(Box o) => min_x < o.max_x - 1e-4f && o.min_x < max_x - 1e-4f && min_y < o.max_y - 1e-4f && o.min_y < max_y - 1e-4f;
            public bool Holds(Vector3 p) => min_x <= p.x && p.x <= max_x && min_y <= p.y && p.y <= max_y;

            // Distance along the ray at which it enters the box, or -1.
            public float Enter(Vector3 o, Vector2 d)
            {
                float t_min = float.MinValue, t_max = float.MaxValue;
                if (!Slab(o.x, d.x, min_x, max_x, ref t_min, ref t_max) || !Slab(o.y, d.y, min_y, max_y, ref t_min, ref t_max)) return -1;
                return t_max >= Math.Max(t_min, 0) ? Math.Max(t_min, 0) : -1;
            }

            static bool Slab(float o, float d, float lo, float hi, ref float t_min, ref float t_max)
            {
                if (Math.Abs(d) < 1e-7f) return lo <= o && o <= hi;
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                t_min = Math.Max(t_min, Math.Min(t1, t2));
                t_max = Math.Min(t_max, Math.Max(t1, t2));
                return true;
            }
        }
    }
}
