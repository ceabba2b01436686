/*
 * Path calculation outcome. NoPath is 0, so it is the default-initialized value.
 */
using Svelto.Tasks;

namespace Simulation.SinglePlayer.BehaviorTree
{
	public enum PathCalculationState
	{
		NoPath,
		PathCalculated
	}
}
