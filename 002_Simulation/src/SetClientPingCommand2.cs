/*
 * Command that sends the client's ping data over the network. Inject stores the parameter, and
 * Execute forwards it indexed by its Level through the injected dispatcher.
 */
using Network.Events;
using Svelto.Command;

internal sealed class SetClientPingCommand2 : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    NetworkEventDispatcher networkService;
    WeaponSpinData pingData;

    public SetClientPingCommand2() {
    }

    [Svelto.IoC.Inject]
    public NetworkEventDispatcher NetworkService
    {
        private get
        {
            return networkService;
        }
        set
        {
            networkService = value;
        }
    }

    /// <summary>
    /// Casts with as, so any parameter that is not a WeaponSpinData leaves pingData null. It
    /// returns itself so the command can be injected and executed in one chain.
    /// </summary>
    public ICommand Inject(object parameter)
    {
        pingData = parameter as WeaponSpinData;
        return this;
    }

    /// <summary>
    /// Requires Inject with WeaponSpinData and the NetworkService injection to have happened first.
    /// </summary>
    public void Execute()
    {
        NetworkService.
            SendIndexed(NetworkEvent.SetClientPing, pingData.Level, pingData);
    }
}
