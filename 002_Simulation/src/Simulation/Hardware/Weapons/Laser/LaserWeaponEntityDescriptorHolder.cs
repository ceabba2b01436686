/*
 * Builds the laser weapon's entity description from every MonoBehaviour component on this same
 * GameObject.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Weapons.Laser
{
    class LaserWeaponEntityDescriptorHolder: MonoBehaviour, IEntityDescriptorHolder
    {        
        public EntityDescriptor BuildDescriptorType(params object[] implementors)
        {
            return new LaserEntityDescriptor(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
