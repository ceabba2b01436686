/*
 * Two read-only strings naming a spin loop audio event and its power parameter.
 */
using Svelto.ECS.Legacy;

namespace Simulation.Hardware.Weapons
{
	public interface IWeaponSpinAudioComponent
	{
		string spinLoopAudioEvent { get; }

		string spinLoopPowerParameter { get; }
	}
}
