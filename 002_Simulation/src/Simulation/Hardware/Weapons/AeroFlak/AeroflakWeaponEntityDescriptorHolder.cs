/*
 * Builds a GameEntityDescriptor3 from all MonoBehaviours on this GameObject; extraImplementors is
 * not used.
 */
using Svelto.ECS;
using UnityEngine;

namespace Simulation.Hardware.Weapons.AeroFlak
{
	internal class AeroflakWeaponEntityDescriptorHolder : MonoBehaviour, IEntityDescriptorHolder
	{
		public EntityDescriptor BuildDescriptorType(object[] extraImplementors)
		{
			return new GameEntityDescriptor3(GetComponents<MonoBehaviour>());
		}
	}
}
