/*
 * Builds the plasma weapon's entity descriptor from every MonoBehaviour on its GameObject and
 * ignores the implementors that are passed in.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Weapons.Plasma
{
    class PlasmaWeaponEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        public EntityDescriptor BuildDescriptorType(object[] implementors)
        {
            return new ExtendedEntityDescriptor(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
