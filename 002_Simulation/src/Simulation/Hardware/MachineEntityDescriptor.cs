using Svelto.ECS;

namespace Simulation.Hardware
{
    internal class MachineEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild;

        public MachineEntityDescriptor(params object[] implementors) : base(_nodesToBuild, implementors)
        { }

        static MachineEntityDescriptor()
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
