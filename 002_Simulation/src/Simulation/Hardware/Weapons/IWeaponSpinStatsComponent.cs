/*
 * Three settable floats for spin-up time, spin-down time and initial cooldown.
 */
using Svelto.ECS.Legacy;

namespace Simulation.Hardware.Weapons
{
	public interface IWeaponSpinStatsComponent
	{
		float spinUpTime { get; set; }

		float spinDownTime { get; set; }

		float spinInitialCooldown { get; set; }
	}
}
