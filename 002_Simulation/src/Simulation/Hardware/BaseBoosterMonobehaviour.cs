using UnityEngine;

namespace Simulation.Hardware
{
    internal class BaseBoosterMonobehaviour : MonoBehaviour
    {
        private ItemDescriptor _boosterDescriptor;

        public void SetBoosterDescriptor(ItemDescriptor descriptor)
        {
            _boosterDescriptor = descriptor;
        }
    }
}
