// Stand-in for the game engine's physics (UnityEngine): touch rays against box colliders, 2D
// colliders and bodies. Not a physics engine: nothing moves by itself and contacts come from the
// host, which builds the Collision2D each side sees.
using System.Linq;

namespace UnityEngine
{
    // The 3D box that catches touches: position ± size × scale / 2 in x and y.
    public class BoxCollider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        internal bool Holds(Vector3 point)
        {
            Vector3 centre = transform.position;
            Vector3 scale = transform.localScale;
            return System.Math.Abs(point.x - centre.x) <= size.x * System.Math.Abs(scale.x) / 2
                && System.Math.Abs(point.y - centre.y) <= size.y * System.Math.Abs(scale.y) / 2;
        }
    }

    public static class Physics
    {
        // The nearest active box along the ray that holds its x and y.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            BoxCollider nearest = Engine.AllObjects()
                .Where(go => go.activeInHierarchy)
                .Select(go => go.GetComponent<BoxCollider>())
                .Where(box => box && box.enabled && box.Holds(ray.origin))
                .Where(box => box.transform.position.z - ray.origin.z >= 0 && box.transform.position.z - ray.origin.z <= maxDistance)
                .OrderBy(box => box.transform.position.z - ray.origin.z)
                .FirstOrDefault();
            if (nearest == null)
            {
                return false;
            }
            hitInfo.transform = nearest.transform;
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Engine.AllObjects()
                .Where(go => go.activeInHierarchy && (((Vector2)go.transform.position) - point).magnitude <= radius)
                .SelectMany(go => go.components.OfType<Collider2D>())
                .Where(collider => collider.enabled)
                .ToArray();
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;

        // A kinematic body takes no force; a force acts for one fixed step, an impulse at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic)
            {
                velocity = velocity + force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public Vector2 normal;
        public Collider2D collider;
    }

    // What one side of a contact sees about the other.
    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public ContactPoint2D[] contacts;

        public Collision2D(Collider2D self, Collider2D other)
        {
            gameObject = other.gameObject;
            collider = other;
            Vector2 mine = self.transform.position;
            Vector2 theirs = other.transform.position;
            contacts = new[] { new ContactPoint2D { point = (mine + theirs) / 2, normal = (mine - theirs).normalized, collider = other } };
        }
    }
}
