/*
 * Command that passes its injected direction first to the edit service, cast to EntityController,
 * as a rotation, and then to the relay's CompleteItem.
 */
using Svelto.Command;
using Svelto.IoC;

sealed class RotateEditCubeCommand : ICommand, IInjectableCommand<int>
{
    public RotateEditCubeCommand()
    {
    }

    [Inject]
    internal CubeEditService CubeEditServiceInjected { private get; set; }

    [Inject]
    internal GameEventRelay CubeRegistryInjected { private get; set; }

    public ICommand Inject(int value)
    {
        _direction = value;
        return this;
    }

    public void Execute()
    {
        var instance = CubeEditServiceInjected as EntityController;
        instance.RaiseEntityRotated(_direction);
        CubeRegistryInjected.CompleteItem(_direction);
    }

    int _direction;
}
