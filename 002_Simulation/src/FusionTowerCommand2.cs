using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class FusionTowerCommand2 : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private HardwareTargetPacket _healData;

    [Inject]
    public IEventDispatcher EventDispatcher { private get; set; }

    public ICommand Inject(object data)
    {
        _healData = data as HardwareTargetPacket;
        return this;
    }

    public void Execute()
    {
        EventDispatcher.SendEvent(NetworkEvent.HealSelf, _healData);
    }
}
