// Stand-in for Unity's physics, kept plain: one body of mass 1 over a flat ground at y = 0.
// The host hands a touch to the body as a Collision in hit; the next physics step delivers it.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force, Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float drag;
        public float maxAngularVelocity = 7;
        public Collision hit;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }

        /// <summary>
        /// Adds torque times the step straight to angular velocity, unlike Unity, which divides it
        /// by the body's inertia.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque)
        {
            angularVelocity += transform.rotation * torque * Time.fixedDeltaTime;
        }

        internal void Step()
        {
            float dt = Time.fixedDeltaTime;
            velocity = (velocity + Vector3.down * 9.81f * dt) * (1 - drag * dt);
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            transform.position += velocity * dt;
            float turn = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (turn > 0)
                transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
            // Touching the ground zeroes all spin here, unlike Unity, where friction and contacts
            // slow it.
            if (transform.position.y <= 0)
            {
                transform.position.y = 0;
                if (velocity.y < 0)
                    velocity.y = 0;
                angularVelocity = Vector3.zero;
            }
            if (hit != null)
            {
                Collision touch = hit;
                hit = null;
                SendMessage("OnCollisionEnter", touch);
                SendMessage("OnCollisionStay", touch);
            }
        }
    }

    public class Collider : Component
    {
    }

    public class FixedJoint : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
    }
}
