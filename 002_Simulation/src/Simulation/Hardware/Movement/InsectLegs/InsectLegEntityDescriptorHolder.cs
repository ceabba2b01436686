/*
 * Builds the insect leg's entity descriptor as a CombatEntityDescriptor over every MonoBehaviour
 * on this GameObject, whatever args are passed.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Movement.InsectLegs
{
    class InsectLegEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(params object[] args)
        {
            return new CombatEntityDescriptor(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
