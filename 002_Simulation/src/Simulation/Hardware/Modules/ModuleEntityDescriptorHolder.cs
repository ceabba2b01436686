/*
 * Builds the generic module descriptor from all MonoBehaviours on the GameObject.
 * BuildDescriptorType is public here, so callers can reach it without the interface, and args is
 * unused.
 */
using UnityEngine;
using Simulation.Hardware;
using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    /// <summary>
    /// One class for all descriptors which only contain a collider component and monobehaviours
    /// </summary>
    internal class ModuleEntityDescriptorHolder:MonoBehaviour, IEntityDescriptorHolder
    {
        public EntityDescriptor BuildDescriptorType(object[] args)
        {
            var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            return new ModuleEntityDescriptor(monoBehaviours);
        }
    }
}
