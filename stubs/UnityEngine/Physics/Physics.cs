// Stands in for the Unity engine's 3D physics: colliders give world bounds, and Physics.Raycast hits them by those
// bounds (texture coordinates from where the ray meets the box face). Nothing is simulated.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Vector2 textureCoord;

        public Vector2 textureCoord2 { get { return textureCoord; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            if (Physics.HitBox(bounds, ray.origin, ray.direction, out hitInfo) && hitInfo.distance <= maxDistance)
            {
                hitInfo.collider = this;
                return true;
            }
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds { get { return Physics.WorldBox(transform, new Bounds(center, size)); } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        // Without its own mesh it takes the object's MeshFilter mesh, as the engine does when the collider is added.
        public override Bounds bounds
        {
            get
            {
                Mesh mesh = sharedMesh;
                if (mesh == null)
                {
                    MeshFilter filter = GetComponent<MeshFilter>();
                    mesh = filter != null ? filter.sharedMesh : null;
                }
                return mesh != null ? Physics.WorldBox(transform, mesh.bounds) : base.bounds;
            }
        }
    }

    // Held only for the old rigidbody shortcut; no 3D body is simulated.
    public class Rigidbody : Component
    {
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        // The world box around a box in the transform's space.
        internal static Bounds WorldBox(Transform t, Bounds local)
        {
            Bounds b = new Bounds(t.TransformPoint(local.center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = local.center + Vector3.Scale(local.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                b.Encapsulate(t.TransformPoint(c));
            }
            return b;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // The nearest enabled collider on an active object in the mask; a ray that starts inside a collider's bounds does
        // not hit it, as with the engine's colliders.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                RaycastHit hit;
                if (c.enabled && c.gameObject.activeInHierarchy && ((1 << c.gameObject.layer) & layerMask) != 0
                    && c.Raycast(new Ray(origin, direction), out hit, maxDistance) && (hitInfo.collider == null || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                }
            }
            return hitInfo.collider != null;
        }

        // Slab test keeping the axis of the entry face; the face's other two axes give the texture coordinate.
        internal static bool HitBox(Bounds b, Vector3 o, Vector3 d, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            Vector3 min = b.min, max = b.max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (Math.Min(t1, t2) > tmin)
                {
                    tmin = Math.Min(t1, t2);
                    axis = i;
                }
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (axis < 0 || tmin < 0 || tmax < tmin)
            {
                return false;
            }
            hit.distance = tmin;
            hit.point = o + d * tmin;
            Vector3 normal = Vector3.zero;
            normal[axis] = d[axis] > 0 ? -1 : 1;
            hit.normal = normal;
            int u = axis == 0 ? 2 : 0, v = axis == 1 ? 2 : 1;
            Vector3 size = b.size;
            hit.textureCoord = new Vector2(size[u] > 0 ? (hit.point[u] - min[u]) / size[u] : 0, size[v] > 0 ? (hit.point[v] - min[v]) / size[v] : 0);
            return true;
        }
    }
}
