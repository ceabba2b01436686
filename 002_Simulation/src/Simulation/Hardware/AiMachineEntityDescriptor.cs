/*
 * Describes the AI machine entity to Svelto.ECS: a static constructor builds the state, physics
 * and sync node builders once, and every instance shares them with its given implementors.
 */
using Svelto.ECS;

namespace Simulation.Hardware
{
    public class AiMachineEntityDescriptor:EntityDescriptor
    {
        static readonly INodeBuilder[] _nodesToBuild;

        public AiMachineEntityDescriptor(params object[] implementors):base(_nodesToBuild, implementors)
        { }

        static AiMachineEntityDescriptor()
        {
            _nodesToBuild = new INodeBuilder[]
            {
                new NodeBuilder<AiMachineStateNode>(),
                new NodeBuilder<AiMachinePhysicsNode>(),
                new NodeBuilder<AiMachineSyncNode>(),
            };
        }
	}
}
