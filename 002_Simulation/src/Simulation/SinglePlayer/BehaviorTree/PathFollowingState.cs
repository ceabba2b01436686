/*
 * Path following states. Start is last at 3, while Running is the default value, 0.
 */
using Svelto.Tasks;

namespace Simulation.SinglePlayer.BehaviorTree
{
	public enum PathFollowingState
	{
		Running,
		Complete,
		Failed,
		Start
	}
}
