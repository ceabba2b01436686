using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class ctg : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    SerializableBase _request;

    [Inject]
    public ISpawnPointProvider SpawnPoints { private get; set; }

    [Inject]
    public NetworkEventDispatcher Dispatcher { private get; set; }

    [Inject]
    public PlayerTeamService Lookup { private get; set; }

    public ICommand Inject(object data)
    {
        _request = data as SerializableBase;

        return this;
    }

    public void Execute()
    {
        int teamId = (int)Lookup.GetTeamId();

        SpawningPoint spawningPoint = SpawnPoints.GetNextSpawnPoint(teamId);

        TransformSnapshot snapshot = new TransformSnapshot(spawningPoint.transform.position, spawningPoint.transform.rotation, teamId);

        Dispatcher.SendPayload(NetworkEvent.FreeRespawnPoint, snapshot);
    }
}
