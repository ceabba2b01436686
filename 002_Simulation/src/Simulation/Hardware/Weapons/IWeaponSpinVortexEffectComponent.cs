/*
 * Vortex effect Renderer with a read-only float threshold.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
	public interface IWeaponSpinVortexEffectComponent
	{
		Renderer spinVortexRenderer { get; }

		float spinVortexThreshold { get; }
	}
}
