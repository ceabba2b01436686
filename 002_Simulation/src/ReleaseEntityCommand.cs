using Svelto.Command;

internal sealed class ReleaseEntityCommand : ICommand, IInjectableCommand<int>
{
    private int target_id = 0;

    [Svelto.IoC.Inject]
    internal CubeEditService EntityRegistry
    {
        private get;
        set;
    }

    [Svelto.IoC.Inject]
    internal GameEventRelay EntityPool
    {
        private get;
        set;
    }

    public void Execute()
    {
        EntityController target_robot = EntityRegistry as EntityController;
        target_robot.RaiseEntityReleased(target_id);

        EntityPool.ReportProgress(target_id, 0);
    }

    public ICommand Inject(int id)
    {
        target_id = id;

        return this;
    }
}
