/// <summary>
/// Command that sends a GetClientPings network event carrying the WeaponSpinData given to Inject.
/// Inject must run before Execute, and a payload of another type becomes null through the as cast.
/// </summary>
internal sealed class SendGetPingsCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    private WeaponSpinData _pingData;

    private IEventDispatcher _eventDispatcher;

    public SendGetPingsCommand()
    {
    }

    [Svelto.IoC.Inject]
    public IEventDispatcher eventDispatcher
    {
        private get
        {
            return this._eventDispatcher;
        }
        set
        {
            this._eventDispatcher = value;
        }
    }

    public void Execute()
    {
        this.eventDispatcher.SendEvent(Network.Events.NetworkEvent.GetClientPings, this._pingData);
    }

    public Svelto.Command.ICommand Inject(object payload)
    {
        this._pingData = (payload as WeaponSpinData);
        return this;
    }
}
