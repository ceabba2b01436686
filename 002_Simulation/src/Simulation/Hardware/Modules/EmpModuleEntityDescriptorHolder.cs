/*
 * Supplies the EMP module's entity descriptor, passing all MonoBehaviours found on this GameObject
 * as its implementors; the args array goes unused.
 */
using UnityEngine;
using Simulation.Hardware;
using Simulation.Hardware.Modules;
using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    public class EmpModuleEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] args)
        {
            var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            return new StandardEntityDescriptor(monoBehaviours);
        }
    }
}
