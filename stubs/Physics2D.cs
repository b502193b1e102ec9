// Stand-in for Unity's 2D physics: plain work inside the frame loop's physics step. Bodies fall
// under gravity, circles and axis-aligned boxes are pushed apart without bounce, and the
// collision and trigger messages are sent when two colliders begin to touch. No rotation,
// friction or sleeping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        internal bool Moves => !dying && constraints != RigidbodyConstraints2D.FreezeAll;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (Moves) velocity += mode == ForceMode2D.Impulse ? force : force * Engine.step;
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        internal Rigidbody2D Body => gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D b && !b.dying ? b : null;
        internal Vector2 Center => transform.position;
        /// <summary>The point of this shape nearest to p.</summary>
        internal abstract Vector2 Closest(Vector2 p);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float R => radius * Math.Abs(transform.localScale.x);

        internal override Vector2 Closest(Vector2 p)
        {
            var d = p - Center;
            var m = d.magnitude;
            return m <= R ? p : Center + d / m * R;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Closest(Vector2 p) =>
            new Vector2(Math.Clamp(p.x, Center.x - size.x / 2, Center.x + size.x / 2), Math.Clamp(p.y, Center.y - size.y / 2, Center.y + size.y / 2));
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const float touch = 0.01f;
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.objects.Where(g => !g.dead && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => !c.dying).ToList();

        /// <summary>How far a and b overlap (negative: apart) and the normal from a to b.</summary>
        static float Overlap(Collider2D a, Collider2D b, out Vector2 n)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                var d = cb.Center - ca.Center;
                var m = d.magnitude;
                n = m > 1e-6f ? d / m : new Vector2(0, 1);
                return ca.R + cb.R - m;
            }
            if (a is BoxCollider2D) { var o = Overlap(b, a, out n); n = n * -1; return o; }
            if (b is BoxCollider2D box && a is CircleCollider2D c)
            {
                var p = box.Closest(c.Center);
                var d = p - c.Center;
                var m = d.magnitude;
                if (m > 1e-6f) { n = d / m; return c.R - m; }
                var dx = box.size.x / 2 - Math.Abs(c.Center.x - box.Center.x);
                var dy = box.size.y / 2 - Math.Abs(c.Center.y - box.Center.y);
                n = dx < dy ? new Vector2(Math.Sign(box.Center.x - c.Center.x) | 1, 0) : new Vector2(0, Math.Sign(box.Center.y - c.Center.y) | 1);
                return c.R + Math.Min(dx, dy);
            }
            n = Vector2.zero;
            return -1;
        }

        internal static void Step()
        {
            float dt = Engine.step;
            var cols = Colliders();
            foreach (var b in cols.Select(c => c.Body).Where(b => b != null).Distinct())
                if (b.Moves) { b.velocity += gravity * dt; b.position += b.velocity * dt; }
                else b.velocity = Vector2.zero;

            var pairs = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].gameObject != cols[j].gameObject && (cols[i].Body != null || cols[j].Body != null) && Overlap(cols[i], cols[j], out _) > -touch)
                        pairs.Add((cols[i], cols[j]));
            var before = touching;
            touching = new HashSet<(Collider2D, Collider2D)>(pairs);
            foreach (var (a, b) in pairs.Where(p => !before.Contains(p)))
            {
                if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter2D", b); Tell(b, "OnTriggerEnter2D", a); }
                else { Tell(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, collider = b }); Tell(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, collider = a }); }
            }
            for (int pass = 0; pass < 6; pass++)
                foreach (var (a, b) in pairs)
                    if (!a.isTrigger && !b.isTrigger && !a.dying && !b.dying) Separate(a, b);
        }

        static void Tell(Collider2D to, string message, object arg)
        {
            foreach (var m in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, message, arg);
        }

        /// <summary>Pushes a and b apart along the normal (shared when both move) and takes away their approaching speed.</summary>
        static void Separate(Collider2D a, Collider2D b)
        {
            var depth = Overlap(a, b, out var n);
            if (depth <= 0) return;
            Rigidbody2D ra = a.Body, rb = b.Body;
            bool ma = ra != null && ra.Moves, mb = rb != null && rb.Moves;
            if (!ma && !mb) return;
            float share = ma && mb ? 0.5f : 1;
            if (ma) ra.position -= n * depth * share;
            if (mb) rb.position += n * depth * share;
            var va = ma ? ra.velocity : Vector2.zero;
            var vb = mb ? rb.velocity : Vector2.zero;
            var approach = (vb.x - va.x) * n.x + (vb.y - va.y) * n.y;
            if (approach >= 0) return;
            if (ma) ra.velocity += n * approach * share;
            if (mb) rb.velocity -= n * approach * share;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders().Where(c => Vector2.Distance(c.Closest(point), point) <= radius).ToArray();

        /// <summary>Every collider the segment from origin along direction for distance crosses, triggers too.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            direction.Normalize();
            var end = origin + direction * distance;
            return Colliders().Where(c => Crosses(c, origin, end)).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }

        static bool Crosses(Collider2D c, Vector2 a, Vector2 b)
        {
            var ab = b - a;
            float len2 = ab.x * ab.x + ab.y * ab.y;
            if (c is CircleCollider2D circle)
            {
                var t = len2 == 0 ? 0 : Math.Clamp(((c.Center.x - a.x) * ab.x + (c.Center.y - a.y) * ab.y) / len2, 0, 1);
                return Vector2.Distance(a + ab * t, c.Center) <= circle.R;
            }
            var box = (BoxCollider2D)c;
            float lo = 0, hi = 1;
            foreach (var (o, d, cen, half) in new[] { (a.x, ab.x, c.Center.x, box.size.x / 2), (a.y, ab.y, c.Center.y, box.size.y / 2) })
            {
                if (Math.Abs(d) < 1e-9f) { if (Math.Abs(o - cen) > half) return false; continue; }
                float t1 = (cen - half - o) / d, t2 = (cen + half - o) / d;
                lo = Math.Max(lo, Math.Min(t1, t2));
                hi = Math.Min(hi, Math.Max(t1, t2));
            }
            return lo <= hi;
        }
    }
}
