using Svelto.Command;

internal sealed class SimulationTutorialCompleteCommand : ICommand
{
    public void Execute()
    {
        GameStaticState.IsTutorialCompleted = true;
    }
}
