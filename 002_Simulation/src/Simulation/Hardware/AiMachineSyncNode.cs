using Svelto.ECS;

namespace Simulation.Hardware
{
    internal sealed class AiMachineSyncNode : NodeWithID
    {
    }
}
