/*
 * Shared tree variable for a PathCalculationState; the implicit conversion builds a new instance
 * holding the given value.
 */
using BehaviorDesigner.Runtime;

namespace Simulation.SinglePlayer.BehaviorTree
{
    [System.Serializable]
    public class SharedPathCalculationState : SharedVariable<PathCalculationState>
    {
        public static implicit operator SharedPathCalculationState(PathCalculationState value)
        {
            return new SharedPathCalculationState { Value = value };
        }
    }
}
