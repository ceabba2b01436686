/*
 * Weapon heat effect data: an array of Renderers plus separate read-only increase and decrease
 * speeds.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
	public interface IWeaponHeatEffectComponent
	{
		Renderer[] heatRenderers { get; }

		float heatIncreaseSpeed { get; }

		float heatDecreaseSpeed { get; }
	}
}
