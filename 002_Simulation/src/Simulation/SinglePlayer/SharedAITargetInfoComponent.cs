/*
 * Shared tree variable holding an AITargetInfo; the implicit conversion builds a new instance
 * holding the given value.
 */
using System;
using BehaviorDesigner.Runtime;

namespace Simulation.SinglePlayer
{
    [Serializable]
    public class SharedAITargetInfoComponent : SharedVariable<AITargetInfo>
    {
        public static implicit operator SharedAITargetInfoComponent(AITargetInfo value)
        {
            return new SharedAITargetInfoComponent { Value = value };
        }
    }
}
