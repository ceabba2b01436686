using Svelto.Command;
using Svelto.IoC;

internal sealed class LaunchTestModeCommand : ICommand, IInjectableCommand<GameSessionInfo>
{
    private GameSessionInfo sessionInfo;

    [Inject]
    public PlatformInfo Session { get; private set; }

    public ICommand Inject(GameSessionInfo sessionInfo_)
    {
        sessionInfo = sessionInfo_;

        return this;
    }

    public void Execute()
    {
        Session.ahwk(new LobbyRoomOptions(sessionInfo.GetMapName(), sessionInfo.GetIsPrivate(), sessionInfo.GetGameMode()));
    }
}
