// A plain stand-in for the Unity engine: sphere colliders, rays, bodies and the nav mesh agent.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        // The closest hit, passing over triggers, inactive colliders and a collider that holds
        // the ray's start.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            var dir = direction.normalized;
            foreach (var c in Engine.Components().OfType<Collider>())
            {
                var to = c.transform.position - origin;
                var along = Vector3.Dot(to, dir);
                var miss = Vector3.Dot(to, to) - along * along;
                // Triggers are always skipped here, while Unity's raycasts hit triggers by
                // default.
                if (c.isTrigger || (layerMask & 1 << c.gameObject.layer) == 0 || to.magnitude < c.radius || along < 0f || miss > c.radius * c.radius)
                    continue;
                var distance = along - (float)Math.Sqrt(c.radius * c.radius - miss);
                if (distance > maxDistance) continue;
                maxDistance = distance;
                hitInfo.transform = c.transform;
                hitInfo.point = origin + dir * distance;
                hitInfo.normal = (hitInfo.point - c.transform.position).normalized;
            }
            return hitInfo.transform != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.Components().OfType<Collider>().Where(c => Vector3.Distance(c.transform.position, position) < radius + c.radius).ToArray();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A force over the step, on a mass of one.
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
        /// <summary>
        /// No gravity acts here, while a Unity Rigidbody falls under gravity by default.
        /// </summary>
        internal override void Simulate() => transform.position += velocity * Time.deltaTime;
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}

namespace UnityEngine.AI
{
    // Walks straight at speed toward the destination until within the stopping distance.
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        bool hasDestination;
        Vector3 target;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasDestination = true;
            }
        }

        internal override void Simulate()
        {
            var to = target - transform.position;
            var step = Math.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance);
            if (hasDestination && step > 0f) transform.position += to.normalized * step;
        }
    }
}
