using UnityEngine;

namespace Simulation.Hardware.Movement.TankTracks
{
    internal sealed class TankTrackComponentImplementor : MonoBehaviour
    {
        public float distanceToCentreLine;
        public MachineSide machineSide = MachineSide.Centre;

        public Transform T
        {
            get { return transform; }
        }

        public void InitialiseMachineSide(MachineSide side)
        {
            machineSide = side;
        }
    }
}
