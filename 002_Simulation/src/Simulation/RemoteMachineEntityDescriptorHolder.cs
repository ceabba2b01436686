/*
 * Builds a remote machine entity descriptor from every MonoBehaviour on this object, ignoring the
 * implementing objects passed in.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation
{
    class RemoteMachineEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] implementingObjects)
        {
            return new RemoteMachineEntityDescriptor(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
