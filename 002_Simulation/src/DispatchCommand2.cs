/*
 * Command that stores a toggle through WithRequest, which returns itself for chaining. On Execute
 * it passes that toggle to the injected controller's OnAvatarAnswer, so WithRequest must be called
 * first.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class DispatchCommand2 : ICommand
{
    FeatureToggle toggle;

    LocalPlayerAvatarController dispatcher;

    [Inject]
    internal LocalPlayerAvatarController Dispatcher
    {
        private get { return dispatcher; }

        set { dispatcher = value; }
    }

    public ICommand WithRequest(FeatureToggle request)
    {
        this.toggle = request;

        return this;
    }

    public void Execute()
    {
        Dispatcher.OnAvatarAnswer(toggle);
    }
}
