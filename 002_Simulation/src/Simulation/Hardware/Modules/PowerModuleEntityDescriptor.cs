using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    internal class PowerModuleEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild;

        public PowerModuleEntityDescriptor(params object[] implementors) : base(_nodesToBuild, implementors)
        { }

        static PowerModuleEntityDescriptor()
        {
            _nodesToBuild = new INodeBuilder[]
            {
                new NodeBuilder<ActorViewNode>(),
                new NodeBuilder<PlayerControlNode>(),
                new NodeBuilder<TargetNode>(),
                new NodeBuilder<ChatNode>(),
                new NodeBuilder<AiTargetNode>(),
                new NodeBuilder<ciy>(),
            };
        }
    }
}
