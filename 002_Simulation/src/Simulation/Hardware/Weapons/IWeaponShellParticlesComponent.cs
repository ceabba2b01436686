/*
 * A shell particle prefab and an array of Transforms, plus a read-write int that the component's
 * user keeps between calls.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
	public interface IWeaponShellParticlesComponent
	{
		GameObject shellParticlesPrefab { get; }

		Transform[] shellParticlesLocations { get; }

		int nextShellLocation { get; set; }
	}
}
