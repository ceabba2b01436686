/*
 * Creates the power module's entity descriptor when the entity system asks, using every
 * MonoBehaviour on this GameObject as an implementor and ignoring args.
 */
using UnityEngine;
using Simulation.Hardware;
using Simulation.Hardware.Modules;
using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    internal class PowerModuleEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] args)
        {
            var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            return new PowerModuleEntityDescriptor(monoBehaviours);
        }
    }
}
