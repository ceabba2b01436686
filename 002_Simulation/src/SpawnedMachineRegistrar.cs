using Network.Events;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class SpawnedMachineRegistrar : ICommand, IInjectableCommand, IInjectableCommand<object>
{
    IEventDispatcher _network;
    TransformSnapshot2 _snapshot;

    [Inject]
    internal IEventDispatcher Network
    {
        private get { return _network; }
        set { _network = value; }
    }

    public ICommand Inject(object args)
    {
        _snapshot = args as TransformSnapshot2;
        return this;
    }

    public void Execute()
    {
        Network.SendEvent(NetworkEvent.RegisterNewMachine, _snapshot);
    }
}
