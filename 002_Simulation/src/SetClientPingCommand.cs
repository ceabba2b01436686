/*
 * Forwards injected ping data to the network as a SetClientPing event.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class SetClientPingCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject] public IEventDispatcher Dispatcher { private get; set; }

    WeaponSpinData _pingData;

    public ICommand Inject(object input)
    {
        // The "as" cast turns any input that is not WeaponSpinData into null, which Execute then
        // sends.
        _pingData = input as WeaponSpinData;

        return this;
    }

    public void Execute()
    {
        Dispatcher.SendEvent(NetworkEvent.SetClientPing, _pingData);
    }
}
