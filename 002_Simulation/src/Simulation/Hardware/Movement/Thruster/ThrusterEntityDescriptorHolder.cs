/*
 * Builds a ThrusterEntityDescriptor from every MonoBehaviour on this GameObject and ignores
 * extraImplementors.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Movement.Thruster
{
	internal class ThrusterEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
	{
		EntityDescriptor Svelto.ECS.IEntityDescriptorHolder.BuildDescriptorType(object[] extraImplementors)
		{
			return new ThrusterEntityDescriptor(GetComponents<MonoBehaviour>());
		}
	}
}
