/*
 * Command that, when executed, tells the injected MatchmakingController to join a lobby, passing
 * null as the argument.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class PerformActionCommand : ICommand
{
    private MatchmakingController _service;

    [Inject]
    internal MatchmakingController Service
    {
        private get
        {
            return this._service;
        }
        set
        {
            this._service = value;
        }
    }

    public void Execute()
    {
        this.Service.JoinLobby(null);
    }
}
