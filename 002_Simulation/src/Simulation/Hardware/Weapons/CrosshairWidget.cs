using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    internal sealed class CrosshairWidget : MonoBehaviour
    {
        public float HitDuration = 0.2f;

        public ChaingunCrosshairInfo chaingunCrosshairInfo;
    }
}
