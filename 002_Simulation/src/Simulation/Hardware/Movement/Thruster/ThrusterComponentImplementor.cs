using UnityEngine;

namespace Simulation.Hardware.Movement.Thruster
{
    internal sealed class ThrusterComponentImplementor : MonoBehaviour
    {
        public CubeFace facingDirection = CubeFace.Back;
        public CubeFace yawFacing = CubeFace.Back;
        public CubeFace rollFacing = CubeFace.Back;
        public CubeFace pitchFacing = CubeFace.Back;

        public void SetFacingDirection(CubeFace facing)
        {
            SetFacingDirection(facing, facing, facing);
        }

        public void SetFacingDirection(CubeFace yaw, CubeFace roll, CubeFace pitch)
        {
            facingDirection = roll;
            yawFacing = yaw;
            rollFacing = roll;
            pitchFacing = pitch;
        }
    }
}
