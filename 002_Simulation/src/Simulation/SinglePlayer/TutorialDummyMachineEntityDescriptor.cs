/*
 * Entity descriptor whose entities get only a ProfileNode; one static builder array serves every
 * instance, and targets pass straight through.
 */
using Svelto.ECS;

namespace Simulation.SinglePlayer
{
    public class TutorialDummyMachineEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _node_builder = new INodeBuilder[]
        {
            new NodeBuilder<ProfileNode>()
        };

        public TutorialDummyMachineEntityDescriptor(params object[] targets) : base(_node_builder, targets)
        {
        }
    }
}
