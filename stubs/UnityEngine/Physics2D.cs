// A stand-in for Unity, not Unity: circle and box colliders in world space, trigger messages for
// pairs that start to overlap, and rays that report every collider they cross.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Component
    {
        internal Vector2 Center => transform.position;
        /// <summary>The world outline of a box, or null for a circle.</summary>
        internal abstract Vector2[] Corners();
        internal virtual float Radius => 0f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2[] Corners() => null;
        internal override float Radius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    /// <summary>A box; on an object with a SpriteRenderer it follows the sprite's size and pivot.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2[] Corners()
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            // With a SpriteRenderer this stub ignores the size field and uses the sprite's size
            // and pivot, unlike Unity, where the box keeps its own size and offset unless auto
            // tiling is on.
            Vector2 extent = sprite ? sprite.size : size;
            Vector2 pivot = sprite ? sprite.Pivot : new Vector2(0.5f, 0.5f);
            float left = -pivot.x * extent.x, bottom = -pivot.y * extent.y;
            return new[] { new Vector2(left, bottom), new Vector2(left + extent.x, bottom),
                           new Vector2(left + extent.x, bottom + extent.y), new Vector2(left, bottom + extent.y) }
                .Select(corner => (Vector2)transform.ToWorld(corner)).ToArray();
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        internal float distance;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Active() =>
            Runtime.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();

        /// <summary>Calls OnTriggerEnter2D on both sides of every pair that overlaps now and did not before.</summary>
        internal static void Step()
        {
            // Every overlapping pair of active colliders gets OnTriggerEnter2D in this stub, with
            // no trigger flag or Rigidbody2D needed, unlike Unity, which needs at least one
            // Rigidbody2D; no exit or stay messages are sent.
            List<Collider2D> colliders = Active();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!Overlap(colliders[i], colliders[j])) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add(pair);
                }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        private static void Tell(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Runtime.Send(behaviour, "OnTriggerEnter2D", other);
        }

        /// <summary>
        /// No distance or layer mask can be passed in this stub, unlike Unity's overloads.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            Vector2 d = (Vector2)((Vector3)direction).normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Active())
            {
                float t = Entry(collider, origin, d);
                if (t >= 0) hits.Add(new RaycastHit2D { collider = collider, point = origin + d * t, distance = t });
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        private static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

        private static bool Inside(Vector2[] polygon, Vector2 p)
        {
            bool left = false, right = false;
            for (int i = 0; i < polygon.Length; i++)
            {
                float side = Cross(polygon[(i + 1) % polygon.Length] - polygon[i], p - polygon[i]);
                left |= side > 0;
                right |= side < 0;
            }
            return !(left && right);
        }

        private static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float length = Vector2.Dot(ab, ab);
            float t = length > 0 ? Math.Clamp(Vector2.Dot(p - a, ab) / length, 0f, 1f) : 0f;
            Vector2 gap = p - (a + ab * t);
            return MathF.Sqrt(Vector2.Dot(gap, gap));
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2[] pa = a.Corners(), pb = b.Corners();
            if (pa == null && pb == null)
            {
                Vector2 gap = a.Center - b.Center;
                return MathF.Sqrt(Vector2.Dot(gap, gap)) <= a.Radius + b.Radius;
            }
            if (pa == null || pb == null)
            {
                Collider2D circle = pa == null ? a : b;
                Vector2[] polygon = pa ?? pb;
                return Inside(polygon, circle.Center)
                    || Enumerable.Range(0, 4).Any(i => DistanceToSegment(circle.Center, polygon[i], polygon[(i + 1) % 4]) <= circle.Radius);
            }
            // Separating axes: the edge normals of both boxes.
            foreach (Vector2[] polygon in new[] { pa, pb })
                for (int i = 0; i < 4; i++)
                {
                    Vector2 edge = polygon[(i + 1) % 4] - polygon[i];
                    var axis = new Vector2(-edge.y, edge.x);
                    float minA = pa.Min(p => Vector2.Dot(p, axis)), maxA = pa.Max(p => Vector2.Dot(p, axis));
                    float minB = pb.Min(p => Vector2.Dot(p, axis)), maxB = pb.Max(p => Vector2.Dot(p, axis));
                    if (maxA < minB || maxB < minA) return false;
                }
            return true;
        }

        /// <summary>How far along the ray it enters the collider (0 from inside), or -1 if it misses.</summary>
        private static float Entry(Collider2D collider, Vector2 origin, Vector2 d)
        {
            Vector2[] polygon = collider.Corners();
            if (polygon == null)
            {
                Vector2 m = origin - collider.Center;
                float b = Vector2.Dot(m, d), c = Vector2.Dot(m, m) - collider.Radius * collider.Radius;
                if (c <= 0) return 0;
                float disc = b * b - c;
                return b < 0 && disc >= 0 ? -b - MathF.Sqrt(disc) : -1;
            }
            if (Inside(polygon, origin)) return 0;
            float best = -1;
            for (int i = 0; i < 4; i++)
            {
                Vector2 p = polygon[i], e = polygon[(i + 1) % 4] - p;
                float denominator = Cross(d, e);
                if (Math.Abs(denominator) < 1e-9f) continue;
                float t = Cross(p - origin, e) / denominator, u = Cross(p - origin, d) / denominator;
                if (t >= 0 && u >= 0 && u <= 1 && (best < 0 || t < best)) best = t;
            }
            return best;
        }
    }
}
