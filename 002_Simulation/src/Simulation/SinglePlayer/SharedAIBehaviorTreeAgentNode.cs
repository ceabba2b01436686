/*
 * Shared tree variable holding an AIAgentDataComponentsNode; the implicit conversion wraps a plain
 * node in a new instance.
 */
using System;
using BehaviorDesigner.Runtime;

namespace Simulation.SinglePlayer
{
    [Serializable]
    public class SharedAIBehaviorTreeAgentNode : SharedVariable<AIAgentDataComponentsNode>
    {
        public static implicit operator SharedAIBehaviorTreeAgentNode(AIAgentDataComponentsNode value)
        {
            return new SharedAIBehaviorTreeAgentNode { Value = value };
        }
    }
}
