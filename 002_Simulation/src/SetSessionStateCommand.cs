using Svelto.ECS;
using Svelto.Command;

internal sealed class SetSessionStateCommand : ICommand, IInjectableCommand<bool>
{
    bool is_bot = false;

    [Svelto.IoC.Inject]
    internal PlatformInfo GameSession
    {
        private get;
        set;
    }

    [Svelto.IoC.Inject]
    internal IEventDispatcher NetworkSender
    {
        private get;
        set;
    }

    [Svelto.IoC.Inject]
    internal GameOutcome LoadingOverlay
    {
        private get;
        set;
    }

    public ICommand Inject(bool is_bot_)
    {
        is_bot = is_bot_;

        return this;
    }

    public void Execute()
    {
        LoadingOverlay.SetHasResult(true);

        GameSession.ahwe(is_bot);
    }
}
