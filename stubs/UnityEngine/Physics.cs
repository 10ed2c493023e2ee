// Stand-in for the Unity engine: plain rigid bodies, box triggers and a straight-line nav agent.
// No physics engine: forces are integrated each fixed step and triggers are box overlaps.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag = 0.05f, mass = 1;
        public bool isKinematic;
        Vector3 force, torque;

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) force += f / mass;
            else velocity += f;
        }

        public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * f, mode);

        public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force) torque += t / mass;
            else angularVelocity += t;
        }

        internal void Step(float dt)
        {
            if (isKinematic) { force = torque = Vector3.zero; return; }
            velocity = (velocity + force * dt) * Math.Max(0, 1 - drag * dt);
            angularVelocity = (angularVelocity + torque * dt) * Math.Max(0, 1 - angularDrag * dt);
            force = torque = Vector3.zero;
            transform.position = transform.position + velocity * dt;
            transform.rotation = Quaternion.Euler(0, angularVelocity.y * dt * 180 / (float)Math.PI, 0) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Touches(BoxCollider o)
        {
            Vector3 d = transform.position - o.transform.position, r = (size + o.size) / 2;
            return Math.Abs(d.x) <= r.x && Math.Abs(d.y) <= r.y && Math.Abs(d.z) <= r.z;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        internal void Step(float dt)
        {
            if (destination == null) return;
            Vector3 d = destination.Value - transform.position;
            d.y = 0;
            float step = speed * dt;
            if (d.magnitude <= step) { transform.position = transform.position + d; destination = null; return; }
            transform.rotation = Quaternion.LookRotation(d);
            transform.position = transform.position + d.normalized * step;
        }
    }
}
