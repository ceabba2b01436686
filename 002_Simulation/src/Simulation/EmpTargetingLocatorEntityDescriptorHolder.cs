/*
 * Gives the entity system a vehicle descriptor built from every MonoBehaviour on this game object,
 * not from the passed implementors.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation
{
	internal sealed class EmpTargetingLocatorEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
	{
		EntityDescriptor IEntityDescriptorHolder.BuildDescriptorType(object[] implementors)
		{
			return new VehicleEntityDescriptor(base.gameObject.GetComponents<MonoBehaviour>());
		}
	}
}
