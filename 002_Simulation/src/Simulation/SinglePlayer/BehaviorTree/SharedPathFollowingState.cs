/*
 * Shared tree variable for a PathFollowingState; the implicit conversion wraps a plain value in a
 * new instance.
 */
using BehaviorDesigner.Runtime;

namespace Simulation.SinglePlayer.BehaviorTree
{
    [System.Serializable]
    public class SharedPathFollowingState : SharedVariable<PathFollowingState>
    {
        public static implicit operator SharedPathFollowingState(PathFollowingState value)
        {
            return new SharedPathFollowingState { Value = value };
        }
    }
}
