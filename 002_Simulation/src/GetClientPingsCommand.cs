/*
 * Sends a GetClientPings network event indexed by the Tier of the injected WeaponSpinData, after
 * copying Tier into Level. Inject must run before Execute; injecting any other kind of value makes
 * Inject throw.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class GetClientPingsCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    public GetClientPingsCommand() { }

    private WeaponSpinData _command;

    [Inject]
    public NetworkEventDispatcher EventDispatcher { private get; set; }

    public ICommand Inject(object value)
    {
        _command = value as WeaponSpinData;
        _command.Level = _command.Tier;
        return this;
    }

    public void Execute()
    {
        EventDispatcher.SendIndexed(NetworkEvent.GetClientPings, _command.Tier, _command);
    }
}
