using Svelto.ECS;

namespace Simulation.Hardware.Modules
{
    internal class ModuleEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild;

        public ModuleEntityDescriptor(params object[] implementors) : base(_nodesToBuild, implementors)
        { }

        static ModuleEntityDescriptor()
        {
            _nodesToBuild = new INodeBuilder[]
            {
                new NodeBuilder<ActorViewNode>(),
                new NodeBuilder<PlayerControlNode>(),
                new NodeBuilder<TargetNode>(),
                new NodeBuilder<ChatNode>(),
                new NodeBuilder<AiTargetNode>(),
            };
        }
    }
}
