/*
 * Shared tree variable holding a PathNode; the implicit conversion wraps a plain node in a new
 * instance.
 */
using System;
using BehaviorDesigner.Runtime;

namespace Simulation.SinglePlayer
{
    [Serializable]
    public class SharedPathNode : SharedVariable<PathNode>
    {
        public static implicit operator SharedPathNode(PathNode value)
        {
            return new SharedPathNode { Value = value };
        }
    }
}
