/*
 * Builds the rail weapon's entity descriptor from every MonoBehaviour on this GameObject,
 * including this holder; the argument array is ignored.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Weapons.RailGun
{
    class RailWeaponEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        public EntityDescriptor BuildDescriptorType(object[] a)
        {
            return new StandardEntityDescriptor2(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
