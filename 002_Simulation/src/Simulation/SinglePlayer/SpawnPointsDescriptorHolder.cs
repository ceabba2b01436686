/*
 * Builds the spawn point's entity descriptor from every MonoBehaviour on its GameObject and
 * ignores the implementors argument it is given.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.SinglePlayer
{
    public class SpawnPointsDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] implementors)
        {
            return new NodeEntityDescriptor3(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
