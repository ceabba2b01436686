/*
 * Starts a session from lobby room options. Inject stores the options and returns the command for
 * chaining. Execute passes them to SessionController.ahwh, resets the lobby timer, and sends a
 * ClanInfoRequest4 whose answer logs squad telemetry. Finally it calls StateMachine.pxp with a
 * value from the config provider.
 */
using Svelto.Command;
using Svelto.ServiceLayer;

internal sealed class StartSessionCommand : ICommand, IInjectableCommand<LobbyRoomOptions>
{
    /// <summary>
    /// Must run before Execute; otherwise Execute passes the default value of _roomOptions.
    /// </summary>
    public ICommand Inject(LobbyRoomOptions data)
    {
        _roomOptions = data;
        
        return this;
    }

    public void Execute()
    {
        SessionController.ahwh(_roomOptions);
        LobbyService.ResetTimer();

        ((IServiceRequestFactory)ServiceFactory).Create<ClanInfoRequest4>().SetAnswer(
            new ServiceAnswer<SquadRoster>(
                delegate (SquadRoster roster)
                {
                    // Member count is logged only for a group the roster can edit, while the
                    // IsGroup flag is logged for every answer: a roster that is not a group logs
                    // only false.
                    if (roster.IsGroup() && roster.CanEdit())
                    {
                        Telemetry.LogIntOnly(roster.MemberCount());
                    }
                    Telemetry.LogBoolLabel(roster.IsGroup());
                    return;
                }
                )
            ).Execute();

        StateMachine.pxp(ConfigProvider.GetValue());
    }

    [Svelto.IoC.Inject]
    internal PlatformInfo SessionController
    {
        private get
        {
            return _sessionController;
        }
        set
        {
            _sessionController = value;
        }
    }

    [Svelto.IoC.Inject]
    internal ServiceContainer ServiceFactory
    {
        private get
        {
            return _serviceFactory;
        }
        set
        {
            _serviceFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    internal FrameTimer LobbyService
    {
        private get
        {
            return _lobbyService;
        }
        set
        {
            _lobbyService = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal IConfigProvider ConfigProvider
    {
        private get
        {
            return _configProvider;
        }
        set
        {
            _configProvider = value;
        }
    }
    
    [Svelto.IoC.Inject]
    internal IStateMachine StateMachine
    {
        private get
        {
            return _stateMachine;
        }
        set
        {
            _stateMachine = value;
        }
    }

    PlatformInfo _sessionController;
    ServiceContainer _serviceFactory;
    FrameTimer _lobbyService;
    IConfigProvider _configProvider;
    IStateMachine _stateMachine;
    
    LobbyRoomOptions _roomOptions;
}
