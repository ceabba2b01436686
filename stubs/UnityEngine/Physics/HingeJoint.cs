// Stand-in for the Unity engine's HingeJoint.
namespace UnityEngine
{
    public class HingeJoint : Joint
    {
        public JointSpring spring { get; set; }

        public float angle { get; private set; }

        public float velocity { get; private set; }
    }
}
