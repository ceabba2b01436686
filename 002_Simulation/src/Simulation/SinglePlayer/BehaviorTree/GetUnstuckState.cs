/*
 * Two-state result of an unstuck attempt: Running is 0 and Finished is 1.
 */
using Svelto.Tasks;

namespace Simulation.SinglePlayer.BehaviorTree
{
	public enum GetUnstuckState
	{
		Running,
		Finished
	}
}
