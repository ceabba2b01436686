/*
 * Transform of the spinning barrel plus a read-only speed scale.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
	public interface IWeaponSpinTransformComponent
	{
		Transform spinBarrelTransform { get; }

		float spinBarrelSpeedScale { get; }
	}
}
