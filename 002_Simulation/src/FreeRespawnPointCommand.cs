using Svelto.Command;
using Svelto.IoC;

internal sealed class FreeRespawnPointCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private TransformSnapshot _spawnPoint;

    [Inject]
    internal PhysicsObjectEngine SpawnEvents { private get; set; }

    public ICommand Inject(object data)
    {
        _spawnPoint = data as TransformSnapshot;
        return this;
    }

    public void Execute()
    {
        SpawnEvents.StartRelease(_spawnPoint);
    }
}
