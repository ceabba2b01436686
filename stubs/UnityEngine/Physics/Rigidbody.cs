// Stand-in for the Unity engine's Rigidbody.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private float m_Mass = 1f;
        private Vector3 m_CenterOfMass;

        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float drag { get; set; }

        public float angularDrag { get; set; } = 0.05f;

        public float maxAngularVelocity { get; set; } = 7f;

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public bool detectCollisions { get; set; } = true;

        public RigidbodyConstraints constraints { get; set; }

        public CollisionDetectionMode collisionDetectionMode { get; set; }

        public Vector3 inertiaTensor { get; set; } = Vector3.one;

        public Quaternion inertiaTensorRotation { get; set; } = Quaternion.identity;

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Mathf.Max(value, 1E-07f); }
        }

        public Vector3 centerOfMass
        {
            get { return m_CenterOfMass; }
            set { m_CenterOfMass = value; }
        }

        public Vector3 worldCenterOfMass
        {
            get { return transform.TransformPoint(m_CenterOfMass); }
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }

        public void AddForce(Vector3 force)
        {
            AddForce(force, ForceMode.Force);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            velocity += VelocityChange(force, mode, m_Mass);
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddTorque(Vector3 torque)
        {
            AddTorque(torque, ForceMode.Force);
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 change = VelocityChange(torque, mode, 1f);
            Vector3 tensor = inertiaTensor;
            if (mode == ForceMode.Force || mode == ForceMode.Impulse)
            {
                change = new Vector3(DivideSafe(change.x, tensor.x), DivideSafe(change.y, tensor.y), DivideSafe(change.z, tensor.z));
            }
            angularVelocity = Vector3.ClampMagnitude(angularVelocity + change, maxAngularVelocity);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForceAtPosition(force, position, ForceMode.Force);
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }

        private static Vector3 VelocityChange(Vector3 amount, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    return amount * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration:
                    return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return amount / mass;
                default:
                    return amount;
            }
        }

        private static float DivideSafe(float value, float divisor)
        {
            return divisor > 0f ? value / divisor : 0f;
        }
    }
}
