/*
 * Command carrying two uint values: Inject copies them from a StatUpdateDependency, then Execute
 * passes the first to GameStateService.UpdateValue and the second to PlaybackService.SetCapacity,
 * so Inject must run first.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class StatUpdateCommand : ICommand, IInjectableCommandWithStruct<StatUpdateDependency>
{
    private uint mFirstValue;
    private uint mSecondValue;

    [Inject]
    public PlaybackService PrimaryService { private get; set; }

    [Inject]
    public GameStateService SecondaryService { private get; set; }

    public void Execute()
    {
        this.SecondaryService.UpdateValue(this.mFirstValue);
        this.PrimaryService.SetCapacity(this.mSecondValue);
    }

    public ICommand Inject(ref StatUpdateDependency dependency)
    {
        this.mFirstValue = dependency.firstValue;
        this.mSecondValue = dependency.secondValue;
        return this;
    }
}
