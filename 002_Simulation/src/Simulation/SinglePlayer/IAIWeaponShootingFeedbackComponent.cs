/*
 * Exposes one read-only Dispatcher typed on AIWeaponShootingFeedbackComponent and an int.
 */
using Svelto.ECS.Legacy;

namespace Simulation.SinglePlayer
{
	public interface IAIWeaponShootingFeedbackComponent
	{
		Dispatcher<AIWeaponShootingFeedbackComponent, int> shotIsGoingToBeFired { get; }
	}
}
