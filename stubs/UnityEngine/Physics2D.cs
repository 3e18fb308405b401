// Stand-in for the Unity engine's 2D physics: no forces or gravity, only contacts. Each frame, pairs
// of enabled box colliders on active objects whose boxes overlap, with a Rigidbody2D on at least one
// (not the same one: a body's own colliders never touch),
// get OnTriggerEnter2D/Exit2D (either is a trigger) or OnCollisionEnter2D/Exit2D, on both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        internal virtual Vector2 Size => Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = new Vector2(1, 1);
        public Vector2 size { get { return m_Size; } set { m_Size = value; } }
        internal override Vector2 Size => m_Size;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 Force { get; private set; }
        /// <summary>
        /// AddForce only adds to Force and moves nothing. In Unity the force changes the body's
        /// velocity during the physics step.
        /// </summary>
        public void AddForce(Vector2 force) { Force += force; }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        static readonly Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();

        static bool Live(Collider2D c) => c && c.isActiveAndEnabled && c.gameObject.activeInHierarchy;

        static bool Overlap(Collider2D a, Collider2D b)
        {
            // Each box is axis-aligned and centred on its transform's position, sized by size
            // times lossyScale. Rotation and the collider offset, which Unity's BoxCollider2D
            // applies, play no part here.
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            float wa = Math.Abs(a.Size.x * sa.x) / 2, ha = Math.Abs(a.Size.y * sa.y) / 2;
            float wb = Math.Abs(b.Size.x * sb.x) / 2, hb = Math.Abs(b.Size.y * sb.y) / 2;
            return Math.Abs(pa.x - pb.x) < wa + wb && Math.Abs(pa.y - pb.y) < ha + hb;
        }

        static void Send(Collider2D to, Collider2D other, bool trigger, bool enter)
        {
            if (!to) return;
            // Only enter and exit messages are sent. Unity also sends OnTriggerStay2D or
            // OnCollisionStay2D every physics step while a contact lasts.
            string m = trigger ? (enter ? "OnTriggerEnter2D" : "OnTriggerExit2D") : (enter ? "OnCollisionEnter2D" : "OnCollisionExit2D");
            object arg = trigger ? (object)other : new Collision2D(other);
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, m, arg);
        }

        internal static void Simulate()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject go in Engine.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && Live(col)) all.Add(col);

            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in new List<KeyValuePair<(Collider2D, Collider2D), bool>>(touching))
            {
                (Collider2D a, Collider2D b) = pair.Key;
                if (Live(a) && Live(b) && Overlap(a, b)) continue;
                touching.Remove(pair.Key);
                Send(a, b, pair.Value, false);
                Send(b, a, pair.Value, false);
            }

            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || touching.ContainsKey((a, b)) || touching.ContainsKey((b, a))) continue;
                    Rigidbody2D ra = a.GetComponentInParent<Rigidbody2D>(), rb = b.GetComponentInParent<Rigidbody2D>();
                    if (ra == rb) continue;
                    if (!Live(a) || !Live(b) || !Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    touching[(a, b)] = trigger;
                    Send(a, b, trigger, true);
                    Send(b, a, trigger, true);
                }
        }
    }
}
