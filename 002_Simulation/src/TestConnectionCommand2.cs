/// <summary>
/// A command that sends a TestConnection network event, indexed by vehicle id, with the snapshot
/// supplied to Inject. Inject must receive a TransformSnapshot2 before Execute runs, because any
/// other data becomes null and Execute reads it without a check.
/// </summary>
internal sealed class TestConnectionCommand2 : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    public TestConnectionCommand2()
    {
    }

    [Svelto.IoC.Inject]
    public NetworkEventDispatcher NetworkDispatcher
    {
        private get
        {
            return networkDispatcher;
        }

        set
        {
            networkDispatcher = value;
        }
    }

    public void Execute()
    {
        NetworkDispatcher.SendIndexed(Network.Events.NetworkEvent.TestConnection, connectionData.vehicleId, connectionData);
    }

    public Svelto.Command.ICommand Inject(object data)
    {
        connectionData = data as TransformSnapshot2;
        return this;
    }

    private TransformSnapshot2 connectionData;

    private NetworkEventDispatcher networkDispatcher;
}
