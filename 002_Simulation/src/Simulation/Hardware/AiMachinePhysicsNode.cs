using Svelto.ECS;

namespace Simulation.Hardware
{
    internal sealed class AiMachinePhysicsNode : NodeWithID
    {
    }
}
