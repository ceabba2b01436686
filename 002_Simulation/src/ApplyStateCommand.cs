/*
 * Receives a TeamDeathMatchStateData through Inject and, on Execute, passes its team stats and
 * own-team flag to the injected presenter; Inject has to run first.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ApplyStateCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private TeamDeathMatchStateData _realValue;

    #region INJECTS  

    [Inject]
    public TeamDeathmatchStatsPresenter StateService { private get; set; }

    #endregion

    #region API

    public ICommand Inject(object value)
    {
        // A value of any other type leaves _realValue null, and Execute then throws.
        _realValue = value as TeamDeathMatchStateData;

        return this;
    }

    public void Execute()
    {
        StateService.UpdateTeamStats(_realValue.GetTeamStats(), _realValue.GetIsOwnTeam());
    }


    #endregion
}
