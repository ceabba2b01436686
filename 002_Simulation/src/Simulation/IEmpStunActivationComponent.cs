/*
 * Exposes one read-only Dispatcher typed on this component and an int.
 */
using Svelto.ECS.Legacy;

namespace Simulation
{
	public interface IEmpStunActivationComponent
	{
		Dispatcher<IEmpStunActivationComponent, int> activateEmpStun { get; }
	}
}
