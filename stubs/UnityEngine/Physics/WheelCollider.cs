// Stand-in for the Unity engine's WheelCollider.
namespace UnityEngine
{
    public class WheelCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float suspensionDistance { get; set; } = 0.3f;

        public JointSpring suspensionSpring { get; set; }

        public float forceAppPointDistance { get; set; }

        public float mass { get; set; } = 1f;

        public float wheelDampingRate { get; set; } = 0.25f;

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

        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.TransformPoint(center - Vector3.up * suspensionDistance);
            quat = transform.rotation * Quaternion.Euler(0f, steerAngle, 0f);
        }
    }
}
