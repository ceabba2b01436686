using Svelto.ECS;

namespace Simulation.Hardware.Weapons.Laser
{
    sealed class LaserEntityDescriptor : EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild;

        public LaserEntityDescriptor(params object[] implementors) : base(_nodesToBuild, implementors)
        { }

        static LaserEntityDescriptor()
        {
            _nodesToBuild = new INodeBuilder[]
            {
                new NodeBuilder<ActorViewNode>(),
                new NodeBuilder<CharacterNode>(),
                new NodeBuilder<WeaponNode5>(),
                new NodeBuilder<ComponentNode3>(),
                new NodeBuilder<ActorNode>(),
                new NodeBuilder<VehicleNode6>(),
                new NodeBuilder<ShieldEmitterNode>(),
                new NodeBuilder<TargetingNode>(),
                new NodeBuilder<MechanicalNode>(),
                new NodeBuilder<ShieldGeneratorNode>(),
                new NodeBuilder<SpawnNode2>(),
                new NodeBuilder<ChatNode>(),
                new NodeBuilder<ShieldNode2>(),
                new NodeBuilder<VisibilityNode>(),
                new NodeBuilder<LifetimeNode>(),
            };
        }
    }
}
