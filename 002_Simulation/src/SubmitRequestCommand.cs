using Svelto.Command;
using Svelto.IoC;

internal sealed class SubmitRequestCommand : ICommand, IInjectableCommand<LobbyRoomOptions>
{
    private LobbyRoomOptions apply;

    [Inject]
    public PlatformInfo Session { get; private set; }

    public ICommand Inject(LobbyRoomOptions apply_)
    {
        apply = apply_;

        return this;
    }

    public void Execute()
    {
        Session.ahwk(apply);
    }
}
