internal sealed class SimulationTutorialScreen : TutorialScreenBase
{
}
