// Stand-in for the Unity engine's WheelCollider.
namespace UnityEngine
{
    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float suspensionDistance { get; set; } = 0.3f;

        public JointSpring suspensionSpring { get; set; }

        public float mass { get; set; } = 1f;

        public WheelFrictionCurve forwardFriction { get; set; }

        public WheelFrictionCurve sidewaysFriction { get; set; }

        public float motorTorque { get; set; }

        public float brakeTorque { get; set; }

        public float steerAngle { get; set; }

        public float rpm { get; private set; }

        public bool isGrounded
        {
            get { return false; }
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default(WheelHit);
            return false;
        }
    }
}
