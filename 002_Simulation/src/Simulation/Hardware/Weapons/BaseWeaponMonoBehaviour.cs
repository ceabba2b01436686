using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    internal class BaseWeaponMonoBehaviour : BaseModuleMonoBehaviour
    {
        public CrosshairType crosshairType;
    }
}
