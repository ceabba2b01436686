/*
 * Gives the entity system a shield module descriptor whose implementors are all MonoBehaviours
 * attached to this GameObject; the passed args are never read.
 */
using UnityEngine;
using Simulation.Hardware;
using Simulation.Hardware.Modules;
using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    public class ShieldModuleEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] args)
        {
            var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            return new GameEntityDescriptor(monoBehaviours);
        }
    }
}
