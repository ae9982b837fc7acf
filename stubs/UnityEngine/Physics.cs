// Stand-in for the Unity engine (UnityEngine): colliders as boxes, Raycast, and trigger/collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger { get; set; }

        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Host.worldVersion++; }
        }

        /// <summary>The world-space axis-aligned box around the collider.</summary>
        public Bounds bounds { get { return WorldBounds(); } }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 boxCenter = Vector3.zero;
        Vector3 boxSize = Vector3.one;

        public Vector3 center
        {
            get { return boxCenter; }
            set { boxCenter = value; Host.worldVersion++; }
        }

        public Vector3 size
        {
            get { return boxSize; }
            set { boxSize = value; Host.worldVersion++; }
        }

        // The box's centre and its three half-axes taken to world space; the box around them.
        internal override Bounds WorldBounds()
        {
            Vector3 half = size * 0.5f;
            Vector3 c = transform.LocalToWorld(center);
            Vector3 ax = transform.LocalToWorld(center + new Vector3(half.x, 0f, 0f)) - c;
            Vector3 ay = transform.LocalToWorld(center + new Vector3(0f, half.y, 0f)) - c;
            Vector3 az = transform.LocalToWorld(center + new Vector3(0f, 0f, half.z)) - c;
            Vector3 extents = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(c, extents * 2f);
        }
    }

    /// <summary>What OnCollisionEnter/Stay/Exit receive: the other side.</summary>
    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        sealed class Contact
        {
            public Collider a;
            public Collider b;
            public bool trigger;
        }

        static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();

        /// <summary>The nearest collider box the ray enters within maxDistance; a box the ray starts in is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float length = direction.magnitude;
            if (length < 1e-6f)
            {
                return false;
            }
            Vector3 d = direction / length;
            float best = maxDistance;
            Collider nearest = null;
            // A rotated box is tested here by its world axis-aligned bounds, so a ray can hit the
            // empty corners around it; Unity tests the collider's real, rotated shape.
            foreach (KeyValuePair<Collider, Bounds> box in LiveBoxes())
            {
                float t;
                if (Enters(origin, d, box.Value, out t) && (t < best || nearest == null && t <= best))
                {
                    best = t;
                    nearest = box.Key;
                }
            }
            if (nearest == null)
            {
                return false;
            }
            hitInfo = new RaycastHit { collider = nearest, distance = best, point = origin + d * best };
            return true;
        }

        // Slab test: the distance at which the ray enters the box; false if it misses or starts inside.
        static bool Enters(Vector3 o, Vector3 d, Bounds b, out float t)
        {
            Vector3 min = b.min, max = b.max;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            t = 0f;
            if (!Slab(o.x, d.x, min.x, max.x, ref near, ref far) || !Slab(o.y, d.y, min.y, max.y, ref near, ref far)
                || !Slab(o.z, d.z, min.z, max.z, ref near, ref far) || near > far || near < 0f)
            {
                return false;
            }
            t = near;
            return true;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-9f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return true;
        }

        static List<KeyValuePair<Collider, Bounds>> cache;
        static int cacheVersion = -1;

        // The world boxes of all active enabled colliders, computed again only after something moved or changed.
        static List<KeyValuePair<Collider, Bounds>> LiveBoxes()
        {
            if (cache != null && cacheVersion == Host.worldVersion)
            {
                return cache;
            }
            List<KeyValuePair<Collider, Bounds>> live = new List<KeyValuePair<Collider, Bounds>>();
            foreach (GameObject go in Host.objects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is Collider collider && collider.enabled && !collider.destroyed)
                    {
                        live.Add(new KeyValuePair<Collider, Bounds>(collider, collider.bounds));
                    }
                }
            }
            cache = live;
            cacheVersion = Host.worldVersion;
            return live;
        }

        // One physics step: pairs whose boxes start, keep or stop overlapping get Enter, Stay or Exit.
        internal static void Simulate()
        {
            List<KeyValuePair<Collider, Bounds>> boxes = new List<KeyValuePair<Collider, Bounds>>(LiveBoxes());
            boxes.Sort((p, q) => p.Value.min.x.CompareTo(q.Value.min.x));
            Dictionary<long, Contact> now = new Dictionary<long, Contact>();
            List<Contact> order = new List<Contact>();
            for (int i = 0; i < boxes.Count; i++)
            {
                float maxX = boxes[i].Value.max.x;
                for (int j = i + 1; j < boxes.Count && boxes[j].Value.min.x <= maxX; j++)
                {
                    Collider a = boxes[i].Key, b = boxes[j].Key;
                    // Any two overlapping boxes make a contact here, with no Rigidbody needed and
                    // no pushing apart; in Unity, contact messages need a Rigidbody on at least
                    // one side, and solid colliders are kept from passing through each other.
                    if (!boxes[i].Value.Intersects(boxes[j].Value) || Related(a.transform, b.transform))
                    {
                        continue;
                    }
                    if (a.id > b.id)
                    {
                        Collider swap = a;
                        a = b;
                        b = swap;
                    }
                    long key = ((long)a.id << 32) | (uint)b.id;
                    Contact old;
                    Contact contact = contacts.TryGetValue(key, out old) ? old : new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                    now[key] = contact;
                    order.Add(contact);
                }
            }
            Dictionary<long, Contact> previous = contacts;
            contacts = now;
            foreach (KeyValuePair<long, Contact> pair in previous)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    Notify(pair.Value, "Exit");
                }
            }
            order.Sort((p, q) => p.a.id != q.a.id ? p.a.id.CompareTo(q.a.id) : p.b.id.CompareTo(q.b.id));
            foreach (Contact contact in order)
            {
                Notify(contact, previous.ContainsKey(((long)contact.a.id << 32) | (uint)contact.b.id) ? "Stay" : "Enter");
            }
        }

        internal static void Clear()
        {
            contacts.Clear();
            cache = null;
        }

        // Colliders on one object, or on an object and its ancestor, move as one body and never touch.
        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; !(t is null); t = t.parentTransform)
            {
                if (ReferenceEquals(t, b))
                {
                    return true;
                }
            }
            for (Transform t = b.parentTransform; !(t is null); t = t.parentTransform)
            {
                if (ReferenceEquals(t, a))
                {
                    return true;
                }
            }
            return false;
        }

        static void Notify(Contact contact, string phase)
        {
            Send(contact.a, contact.b, contact.trigger, phase);
            Send(contact.b, contact.a, contact.trigger, phase);
        }

        // Every MonoBehaviour (enabled or not) of an active, live object gets the message about the other side.
        static void Send(Collider self, Collider other, bool trigger, string phase)
        {
            // Only the collider's own object gets the message here; Unity also sends it to the
            // object holding the attached Rigidbody when that object is a parent.
            GameObject go = self.gameObject;
            if (go == null || go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            object arg = trigger ? (object)other : new Collision(other);
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    Host.Call(mb, message, arg, true);
                }
            }
        }
    }
}
