// Stand-in for the Unity engine's physics (colliders, bodies, raycasts): a ray hits only the object the host is pressing.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject != null ? gameObject.transform : null;
    }

    public struct RaycastHit
    {
        GameObject hitObject;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public Transform transform => hitObject != null ? hitObject.transform : null;
        public Collider collider => Physics.ColliderOf(hitObject);
        internal RaycastHit(GameObject g)
        {
            hitObject = g;
            // The point is the object's own position and the normal is always back, unlike Unity,
            // which reports the surface point and normal where the ray struck.
            point = g.transform.position;
            normal = Vector3.back;
        }
    }

    public struct RaycastHit2D
    {
        GameObject hitObject;
        public Vector2 point { get; set; }
        public Transform transform => hitObject != null ? hitObject.transform : null;
        public Collider2D collider => hitObject != null ? hitObject.GetComponent<Collider2D>() : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.hitObject != null;
        internal RaycastHit2D(GameObject g)
        {
            hitObject = g;
            point = g.transform.position;
        }
    }

    public static class Physics
    {
        internal const int DefaultRaycastLayers = -5;

        internal static GameObject Pressed => Host.pressed != null && Host.pressed.activeInHierarchy ? Host.pressed : null;

        internal static Collider ColliderOf(GameObject g)
        {
            if (g == null) return null;
            foreach (Component c in g.comps) if (c is Collider col && !c.destroyed) return col;
            return new BoxCollider { go = g };
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        /// <summary>
        /// Origin, direction, maxDistance and layerMask are ignored here: the hit is the object the
        /// host is pressing, while it is active, unlike Unity, which casts the ray against the
        /// colliders in the scene.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            GameObject g = Pressed;
            hitInfo = g != null ? new RaycastHit(g) : default(RaycastHit);
            return g != null;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance = Mathf.Infinity, int layerMask = Physics.DefaultRaycastLayers)
            => Physics.Pressed != null ? new RaycastHit2D(Physics.Pressed) : default(RaycastHit2D);
    }
}
