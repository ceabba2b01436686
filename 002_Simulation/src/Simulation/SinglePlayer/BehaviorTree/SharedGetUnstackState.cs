/*
 * Shared tree variable for a GetUnstuckState; the implicit conversion wraps a plain value in a new
 * instance.
 */
using BehaviorDesigner.Runtime;

namespace Simulation.SinglePlayer.BehaviorTree
{
    [System.Serializable]
    public class SharedGetUnstackState : SharedVariable<GetUnstuckState>
    {
        public static implicit operator SharedGetUnstackState(GetUnstuckState value)
        {
            return new SharedGetUnstackState { Value = value };
        }
    }
}
