/*
 * Turns a waypoint object into an AvatarEntityDescriptor built from every MonoBehaviour on its
 * game object, ignoring the passed arguments.
 */
using Svelto.ECS;

namespace Simulation.SinglePlayer
{
    public class AIWaypointEntityDescriptorHolder : UnityEngine.MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] a)
        {
            return new AvatarEntityDescriptor(gameObject.GetComponents<UnityEngine.MonoBehaviour>());
        }
    }
}
