/*
 * Answers the entity system's request for a teleport module descriptor, handing over every
 * MonoBehaviour on this GameObject as an implementor and leaving args unused.
 */
using UnityEngine;
using Simulation.Hardware;
using Simulation.Hardware.Modules;
using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    public class TeleportModuleEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] args)
        {
            var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            return new ItemEntityDescriptor(monoBehaviours);
        }
    }
}
