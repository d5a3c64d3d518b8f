// Stand-in for UnityEngine's 2D physics: box and circle colliders with bounds from their
// transforms, Raycast at a point, BoxCastAll, and the OnTriggerStay2D / OnTriggerExit2D messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public abstract Bounds bounds { get; }
        internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Rotation is ignored in the size, unlike Unity, whose bounds enclose the rotated shape.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2 * radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
                return new Bounds(transform.TransformPoint(offset), new Vector3(d, d, 0));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> ms_pairs = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        static List<Collider2D> Live()
        {
            return GameObject.ms_all.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        /// <summary>The front-most (lowest z) live collider containing the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // direction is ignored and only colliders containing the origin count, lowest z first,
            // unlike Unity, which casts along the direction.
            Collider2D best = Live().Where(c => c.bounds.Contains(origin)).OrderBy(c => c.transform.position.z).FirstOrDefault();
            return new RaycastHit2D { collider = best };
        }

        /// <summary>Every live collider overlapping the box, front-most first.</summary>
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance)
        {
            Bounds box = new Bounds(origin, size);
            // angle, direction and distance are ignored, unlike Unity, which sweeps the box.
            return Live().Where(c => c.bounds.Intersects(box)).OrderBy(c => c.transform.position.z).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }

        /// <summary>Stay for each overlapping pair, to the behaviours on both objects; Exit once a pair stops.</summary>
        internal static void SendTriggers()
        {
            // No OnTriggerEnter2D is sent and no isTrigger or Rigidbody2D is needed, unlike Unity.
            List<Collider2D> live = Live();
            List<Collider2D> receivers = live.Where(c => c.gameObject.m_components.Any(b => PlayerLoop.FindMethod(b.GetType(), "OnTriggerStay2D") != null || PlayerLoop.FindMethod(b.GetType(), "OnTriggerExit2D") != null)).ToList();
            HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            foreach (Collider2D r in receivers)
            {
                Bounds rb = r.bounds;
                foreach (Collider2D o in live)
                {
                    if (o == r || o.gameObject == r.gameObject || !o.bounds.Intersects(rb)) continue;
                    KeyValuePair<Collider2D, Collider2D> pair = r.m_id < o.m_id ? new KeyValuePair<Collider2D, Collider2D>(r, o) : new KeyValuePair<Collider2D, Collider2D>(o, r);
                    now.Add(pair);
                }
            }
            foreach (KeyValuePair<Collider2D, Collider2D> p in now) { Send(p.Key, p.Value, "OnTriggerStay2D"); }
            foreach (KeyValuePair<Collider2D, Collider2D> p in ms_pairs.Where(p => !now.Contains(p)).ToList())
            {
                Send(p.Key, p.Value, "OnTriggerExit2D");
            }
            ms_pairs.Clear();
            ms_pairs.UnionWith(now);
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            if (a && a.gameObject.activeInHierarchy) Deliver(a.gameObject, b, message);
            if (b && b.gameObject.activeInHierarchy) Deliver(b.gameObject, a, message);
        }

        static void Deliver(GameObject target, Collider2D other, string message)
        {
            foreach (Component c in target.m_components.ToList())
            {
                System.Reflection.MethodInfo m = PlayerLoop.FindMethod(c.GetType(), message);
                if (m != null && c is Behaviour && ((Behaviour)c).enabled) PlayerLoop.Invoke(c, m, other);
            }
        }
    }
}
