using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    internal class CloakModuleEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild;

        public CloakModuleEntityDescriptor(params object[] implementors) : base(_nodesToBuild, implementors)
        { }

        static CloakModuleEntityDescriptor()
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
