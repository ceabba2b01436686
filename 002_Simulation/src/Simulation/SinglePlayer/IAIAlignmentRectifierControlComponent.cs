using Svelto.ECS.Legacy;

namespace Simulation.SinglePlayer
{
    public interface IAIAlignmentRectifierControlComponent
    {
        Dispatcher<IAIAlignmentRectifierControlComponent, int> alignmentRectifierStarted { get; }

        Dispatcher<IAIAlignmentRectifierControlComponent, float> alignmentRectifierComplete { get; }
    }
}
