// Stand-in for the Unity engine (not Unity): plain physics where every collider is a sphere.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class SphereCollider : Collider { }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) //moves, then stands off every solid collider it runs into
        {
            // Unity's CharacterController sweeps along the motion and slides along what it hits,
            // but this stub moves the whole motion first and then pushes out of each overlap in
            // turn, with no sliding or step handling.
            transform.position += motion;
            foreach (var other in Engine.Colliders())
            {
                var away = transform.position - other.transform.position;
                if (!other.isTrigger && other.gameObject != gameObject && away.magnitude < radius + other.radius)
                    transform.position = other.transform.position + away.normalized * (radius + other.radius);
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct LayerMask
    {
        public int value;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) =>
            Engine.Colliders().Any(c => (layerMask.value >> c.gameObject.layer & 1) == 1 && Vector3.Distance(position, c.transform.position) < radius + c.radius);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) //the nearest collider the ray enters
        {
            hitInfo = default;
            foreach (var c in Engine.Colliders())
            {
                var fromCenter = ray.origin - c.transform.position;
                float along = Vector3.Dot(fromCenter, ray.direction), outside = Vector3.Dot(fromCenter, fromCenter) - c.radius * c.radius;
                float distance = -along - MathF.Sqrt(along * along - outside);
                if (outside > 0 && distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }
}
