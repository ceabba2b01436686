/*
 * Lets the entity system build a cloak module entity: every MonoBehaviour on this GameObject
 * becomes an implementor of the descriptor, and args are ignored.
 */
using UnityEngine;
using Simulation.Hardware;
using Simulation.Hardware.Modules;
using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    internal class CloakModuleEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] args)
        {
            var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            return new CloakModuleEntityDescriptor(monoBehaviours);
        }
    }
}
