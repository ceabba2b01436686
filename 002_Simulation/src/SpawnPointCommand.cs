/*
 * Answers a spawn point request: it looks up the sender's team from the text in the received data,
 * takes that team's next spawn point and sends its position and rotation back as a FreeSpawnPoint
 * event indexed by the sender.
 */
using Network.Events;

using Svelto.Command;
using Svelto.IoC;

using UnityEngine;

internal class SpawnPointCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    StringNetworkData _data;

    [Inject]
    public ISpawnPointProvider SpawnPoints { private get; set; }

    [Inject]
    public NetworkEventDispatcher Dispatcher { get; set; }

    [Inject]
    public PlayerTeamService Lookup { private get; set; }

    /// <summary>
    /// Inject must run before Execute; data that is not StringNetworkData leaves _data null.
    /// </summary>
    public ICommand Inject(object data)
    {
        _data = data as StringNetworkData;

        return this;
    }

    public void Execute()
    {
        SendSpawnPoint();
    }

    /// <summary>
    /// Virtual so a subclass can change how the snapshot is sent.
    /// </summary>
    protected virtual void DispatchSpawnPoint(int playerId, TransformSnapshot snapshot)
    {
        Dispatcher.SendIndexed(NetworkEvent.FreeSpawnPoint, playerId, snapshot);
    }

    void SendSpawnPoint()
    {
        SpawningPoint spawningPoint = SpawnPoints.GetNextSpawnPoint((int)Lookup.GetTeamId(_data.Text));

        TransformSnapshot snapshot = new TransformSnapshot(spawningPoint.transform.position, spawningPoint.transform.rotation, _data.senderId);

        DispatchSpawnPoint(_data.senderId, snapshot);
    }
}
