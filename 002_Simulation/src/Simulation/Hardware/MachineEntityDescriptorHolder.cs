/*
 * Builds the machine's entity descriptor from every MonoBehaviour on this GameObject as
 * implementors, ignoring the args it receives.
 */
using UnityEngine;
using Svelto.ECS;

namespace Simulation.Hardware
{
    internal class MachineEntityDescriptorHolder:MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] args)
        {
            var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            return new MachineEntityDescriptor(monoBehaviours);
        }
    }
}
