using Svelto.ECS;

namespace Simulation
{
    class RemoteMachineEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild;

        public RemoteMachineEntityDescriptor(params object[] implementors) : base(_nodesToBuild, implementors)
        { }

        static RemoteMachineEntityDescriptor()
        {
            _nodesToBuild = new INodeBuilder[]
            {
                new NodeBuilder<MachineRigidbodyNode>(),
                new NodeBuilder<MachineStunNode>(),
                new NodeBuilder<MachineEntityNode2>(),
                new NodeBuilder<MachineNode>(),
                new NodeBuilder<cos>(),
            };
        }
    }
}
