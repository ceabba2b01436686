/*
 * Builds the mech leg's entity descriptor as a PauseMenuEntityDescriptor over every MonoBehaviour
 * on this GameObject, whatever args are passed.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Movement.MechLegs
{
    internal class MechLegEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(params object[] args)
        {
            return new PauseMenuEntityDescriptor(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
