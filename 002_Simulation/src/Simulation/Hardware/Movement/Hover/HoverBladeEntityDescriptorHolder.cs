/*
 * Builds the hover blade's entity descriptor as a WeaponSpinEntityDescriptor over every
 * MonoBehaviour on this GameObject, whatever args are passed.
 */
using Svelto.ECS;
using UnityEngine;

// ReSharper disable CheckNamespace
namespace Simulation.Hardware.Movement.Hover
{
    internal class HoverBladeEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
    {
        EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(params object[] args)
        {
            return new WeaponSpinEntityDescriptor(gameObject.GetComponents<MonoBehaviour>());
        }
    }
}
