/*
 * Builds the rocket launcher's descriptor as a GameEntityDescriptor2 from all MonoBehaviours on
 * this GameObject; the argument array is ignored.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Weapons.RocketLauncher
{
    class RocketLauncherEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        public EntityDescriptor BuildDescriptorType(object[] a)
        {
            return new GameEntityDescriptor2(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
