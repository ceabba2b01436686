/*
 * Builds the nano weapon's entity description from every MonoBehaviour component on this same
 * GameObject.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Weapons.Nano
{
    class NanoWeaponEntityDescriptorHolder: MonoBehaviour, IEntityDescriptorHolder
    {
        public EntityDescriptor BuildDescriptorType(params object[] implementors)
        {
            return new NanoEntityDescriptor(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
