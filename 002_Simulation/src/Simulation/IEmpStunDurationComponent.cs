/*
 * Read-only float stun duration for an EMP stun component.
 */
using Svelto.ECS.Legacy;

namespace Simulation
{
	public interface IEmpStunDurationComponent
	{
		float stunDuration { get; }
	}
}
