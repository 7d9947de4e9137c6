// Stands in for the Unity engine's 2D physics: colliders hold their shapes in their transform's space, and Physics2D
// answers ray and point queries against enabled colliders on active objects. Nothing is simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public Bounds bounds
        {
            get
            {
                List<Vector2> pts = WorldPoints();
                if (pts.Count == 0)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Bounds b = new Bounds(new Vector3(pts[0].x, pts[0].y, transform.position.z), Vector3.zero);
                foreach (Vector2 p in pts)
                {
                    b.Encapsulate(new Vector3(p.x, p.y, transform.position.z));
                }
                float r = Radius();
                b.Expand(2 * r);
                b.size = new Vector3(b.size.x, b.size.y, 0);
                return b;
            }
        }

        internal Vector2 ToWorld(Vector2 local)
        {
            return transform.TransformPoint(new Vector3(local.x + offset.x, local.y + offset.y, 0));
        }

        // The shape's outline (or polyline for an edge) in world space.
        internal abstract List<Vector2> WorldPoints();

        internal virtual float Radius()
        {
            return 0f;
        }

        internal virtual bool Contains(Vector2 p)
        {
            return InPolygon(WorldPoints(), p);
        }

        internal virtual bool Closed { get { return true; } }

        // Distance along the ray to the first crossing of the outline, or -1.
        internal float Cast(Vector2 origin, Vector2 dir, float maxDistance)
        {
            List<Vector2> pts = WorldPoints();
            float best = -1;
            int n = Closed ? pts.Count : pts.Count - 1;
            for (int i = 0; i < n; i++)
            {
                float t = SegmentHit(origin, dir, pts[i], pts[(i + 1) % pts.Count]);
                if (t >= 0 && t <= maxDistance && (best < 0 || t < best))
                {
                    best = t;
                }
            }
            return best;
        }

        internal static float SegmentHit(Vector2 o, Vector2 d, Vector2 a, Vector2 b)
        {
            Vector2 e = b - a;
            float den = d.x * e.y - d.y * e.x;
            if (Math.Abs(den) < 1e-12f)
            {
                return -1;
            }
            Vector2 ao = a - o;
            float t = (ao.x * e.y - ao.y * e.x) / den;
            float u = (ao.x * d.y - ao.y * d.x) / den;
            return t >= 0 && u >= 0 && u <= 1 ? t : -1;
        }

        internal static bool InPolygon(List<Vector2> poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                Vector2 a = poly[i], b = poly[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                {
                    inside = !inside;
                }
            }
            return inside;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override List<Vector2> WorldPoints()
        {
            Vector2 h = size / 2;
            return new List<Vector2> { ToWorld(new Vector2(-h.x, -h.y)), ToWorld(new Vector2(h.x, -h.y)), ToWorld(new Vector2(h.x, h.y)), ToWorld(new Vector2(-h.x, h.y)) };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

        internal override List<Vector2> WorldPoints()
        {
            return points.Select(ToWorld).ToList();
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        public float edgeRadius;

        internal override List<Vector2> WorldPoints()
        {
            return points.Select(ToWorld).ToList();
        }

        internal override float Radius()
        {
            return edgeRadius;
        }

        internal override bool Closed { get { return false; } }

        // A point touches an edge when it lies within edgeRadius of the polyline (plus a hair for rounding).
        internal override bool Contains(Vector2 p)
        {
            List<Vector2> pts = WorldPoints();
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                Vector2 a = pts[i], e = pts[i + 1] - a;
                float u = e.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, e) / e.sqrMagnitude) : 0;
                if ((a + e * u - p).magnitude <= edgeRadius + 1e-4f)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool fixedAngle;
        public CollisionDetectionMode2D collisionDetectionMode;

        // A force acts for one physics step of Time.fixedDeltaTime; an impulse changes the velocity at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic)
            {
                // The velocity changes at the moment of the call, while Unity only applies the
                // force in its next physics step, so a script that reads velocity right after
                // AddForce sees the new value in this stub and the old one in Unity.
                velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
            }
        }
    }

    // The host builds these when it sends collision messages; the setters are the host's.
    public class Collision2D
    {
        public Collider2D collider { get; set; }
        public Collider2D otherCollider { get; set; }

        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        // No collisions are simulated (the host sends the collision messages), so there is nothing to leave out.
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask, minDepth, maxDepth);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        // A zero direction or zero distance is a point test; a ray that starts inside a collider hits it at distance 0.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            bool pointTest = direction.sqrMagnitude == 0 || distance == 0;
            Vector2 dir = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Candidates(layerMask, minDepth, maxDepth))
            {
                if (c.Contains(origin))
                {
                    hits.Add(new RaycastHit2D { collider = c, point = origin, distance = 0 });
                    continue;
                }
                if (pointTest)
                {
                    continue;
                }
                // For an edge collider the cast meets the bare polyline, so edgeRadius counts only
                // in the start-inside test above, whereas in Unity the radius thickens the edge
                // for raycasts as well.
                float t = c.Cast(origin, dir, distance);
                if (t >= 0)
                {
                    hits.Add(new RaycastHit2D { collider = c, point = origin + dir * t, distance = t });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = Mathf.NegativeInfinity, float maxDepth = Mathf.Infinity)
        {
            return Candidates(layerMask, minDepth, maxDepth).FirstOrDefault(c => c.Contains(point));
        }

        static IEnumerable<Collider2D> Candidates(int layerMask, float minDepth, float maxDepth)
        {
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                float z = c.transform.position.z;
                if (c.enabled && c.gameObject.activeInHierarchy && ((1 << c.gameObject.layer) & layerMask) != 0 && z >= minDepth && z <= maxDepth)
                {
                    yield return c;
                }
            }
        }
    }
}
