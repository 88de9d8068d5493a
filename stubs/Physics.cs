// A stand-in for the Unity engine, not the engine: box colliders, rigid bodies, the character
// controller and a navigation agent without a nav mesh, written from what this game's scripts call.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        /// <summary>
        /// An impulse at a mass of 1 adds the force to the velocity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;

        /// <summary>
        /// Falls, then moves along the velocity until the first solid collider, where both sides get
        /// OnCollisionEnter.
        /// </summary>
        internal override void Step()
        {
            if (isKinematic)
            {
                return;
            }

            velocity += Vector3.up * (-9.81f * Time.deltaTime);
            var collider = GetComponent<Collider>();
            var hit = collider.Sweep(velocity * Time.deltaTime);
            if (hit == null)
            {
                return;
            }

            velocity = Vector3.zero;
            Engine.Message(gameObject, "OnCollisionEnter", new Collision(hit.gameObject));
            Engine.Message(hit.gameObject, "OnCollisionEnter", new Collision(gameObject));
        }
    }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;
    }

    /// <summary>
    /// A box, upright in the world, around its object's rotated and scaled unit cube.
    /// </summary>
    public class Collider : Component
    {
        private const float Touching = 1e-4f;

        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 Extents
        {
            get
            {
                var half = Vector3.Abs(transform.lossyScale) / 2;
                var turn = transform.rotation;
                return Vector3.Abs(turn * new Vector3(half.x, 0, 0)) + Vector3.Abs(turn * new Vector3(0, half.y, 0))
                    + Vector3.Abs(turn * new Vector3(0, 0, half.z));
            }
        }

        internal bool Overlaps(Collider other)
        {
            var (gap, reach) = (transform.position - other.transform.position, Extents + other.Extents);
            return Enumerable.Range(0, 3).All(i => MathF.Abs(gap[i]) < reach[i]);
        }

        /// <summary>
        /// Moves the object by motion, stopping where it first touches a solid collider, and
        /// returns that collider.
        /// </summary>
        internal Collider Sweep(Vector3 motion)
        {
            var (hit, fraction) = ((Collider)null, 1f);
            foreach (var other in Engine.Colliders().Where(c => c.enabled && !c.isTrigger && c.gameObject != gameObject))
            {
                var impact = Impact(other, motion);
                if (impact < fraction)
                {
                    (hit, fraction) = (other, impact);
                }
            }

            transform.position += motion * fraction;
            Engine.Touch(this);
            return hit;
        }

        /// <summary>
        /// The share of motion after which this box first touches the other, or infinity where it
        /// doesn't. A box that already overlaps the other is not stopped by it.
        /// </summary>
        private float Impact(Collider other, Vector3 motion)
        {
            var (gap, reach) = (other.transform.position - transform.position, Extents + other.Extents);
            var (enter, exit) = (float.NegativeInfinity, float.PositiveInfinity);
            for (var i = 0; i < 3; i++)
            {
                var (low, high) = (gap[i] - reach[i], gap[i] + reach[i]);
                if (MathF.Abs(motion[i]) < 1e-7f)
                {
                    if (low > -Touching || high < Touching)
                    {
                        return float.PositiveInfinity;
                    }

                    continue;
                }

                var (first, last) = (low / motion[i], high / motion[i]);
                enter = MathF.Max(enter, MathF.Min(first, last));
                exit = MathF.Min(exit, MathF.Max(first, last));
            }

            return enter >= -Touching && enter < exit ? MathF.Max(enter, 0) : float.PositiveInfinity;
        }
    }

    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    /// <summary>
    /// A capsule 2 high and 0.5 in radius, taken as its upright box.
    /// </summary>
    public class CharacterController : Collider
    {
        internal override Vector3 Extents => new(0.5f, 1f, 0.5f);

        /// <summary>
        /// Moves one axis at a time, so that a blocked axis doesn't stop the others.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Sweep(new Vector3(motion.x, 0, 0));
            Sweep(new Vector3(0, motion.y, 0));
            Sweep(new Vector3(0, 0, motion.z));
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Walks straight toward its destination across the ground, with no nav mesh.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        private Vector3? _destination;

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            return true;
        }

        internal override void Step()
        {
            if (isStopped || _destination is not { } target)
            {
                return;
            }

            var way = target - transform.position;
            transform.position += Vector3.ClampMagnitude(new Vector3(way.x, 0, way.z), speed * Time.deltaTime);
        }
    }
}
