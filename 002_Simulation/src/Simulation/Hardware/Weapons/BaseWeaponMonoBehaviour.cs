using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    internal class BaseWeaponMonoBehaviour : MonoBehaviour
    {
        public CrosshairType crosshairType;

        private ItemDescriptor _itemDescriptor;

        public void SetWeaponDescriptor(ItemDescriptor itemDescriptor)
        {
            _itemDescriptor = itemDescriptor;
        }
    }
}
