// Stand-in for the Unity engine: plain physics. Colliders overlap by position and radius, bodies
// fall to the ground at y = 0, and agents walk straight to their destination.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public float height = 2;
    }

    public class CharacterController : Collider
    {
        public float height = 2;
        public Vector3 center;
        /// <summary>Whether the last move ended on the ground.</summary>
        public bool isGrounded { get; private set; }

        /// <summary>Moves by motion while enabled, never below the ground.</summary>
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            p.y = Math.Max(0, p.y);
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1;

        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity.y -= 9.81f * dt;
            Vector3 p = transform.position + velocity * dt;
            if (p.y <= 0)
            {
                p.y = 0;
                velocity.y = 0;
            }
            transform.position = p;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        [NonSerialized] Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>Walks straight towards the destination at speed, facing its way.</summary>
        internal void Step(float dt)
        {
            velocity = Vector3.zero;
            if (!enabled || destination is null) return;
            Vector3 way = destination.Value - transform.position;
            way.y = 0;
            if (way.magnitude < 0.01f) return;
            transform.rotation = Quaternion.LookRotation(way);
            transform.position = transform.position + way.normalized * Math.Min(speed * dt, way.magnitude);
            velocity = way.normalized * speed;
        }
    }
}
