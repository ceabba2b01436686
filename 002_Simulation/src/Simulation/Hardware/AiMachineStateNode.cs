using Svelto.ECS;

namespace Simulation.Hardware
{
    internal sealed class AiMachineStateNode : NodeWithID
    {
    }
}
