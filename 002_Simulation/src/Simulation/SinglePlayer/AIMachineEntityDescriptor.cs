/*
 * Describes an AI machine entity as a static list of four node builders, made once and shared by
 * every instance, while each instance passes its own implementor objects to the base.
 */
using Svelto.ECS;

namespace Simulation.SinglePlayer
{
    public class AIMachineEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] nodes;

        public AIMachineEntityDescriptor(params object[] a) : base(nodes, a)
        {
        }

        static AIMachineEntityDescriptor()
        {
            nodes = new INodeBuilder[]
            {
                new NodeBuilder<ProfileNode>(),
                new NodeBuilder<AIAgentDataComponentsNode>(),
                new NodeBuilder<MachineStunNode>(),
                new NodeBuilder<ExtendedPlayerNode>()
            };
        }
    }
}
