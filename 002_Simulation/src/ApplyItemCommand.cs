/*
 * Command that stores an int id and a uint value in Inject, then in Execute raises that pair as an
 * event on the injected model and reports the same pair to the presenter.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class ApplyItemCommand : ICommand, IMultiInjectableCommand
{
    int _id;
    uint _value;

    [Inject]
    internal CubeEditService Model { private get; set; }

    [Inject]
    internal GameEventRelay Presenter { private get; set; }

    public void Execute()
    {
        // The injected CubeEditService must be an EntityController, otherwise the cast gives null
        // and the next call throws.
        EntityController controller = Model as EntityController;
        controller.RaiseIntUIntEvent(_id, _value);
        Presenter.ReportProgress(_id, _value);
    }

    /// <summary>
    /// args[0] must be a boxed int and args[1] a boxed uint, because unboxing to any other type
    /// throws InvalidCastException.
    /// </summary>
    public ICommand Inject(params object[] args)
    {
        _id = (int)args[0];
        _value = (uint)args[1];

        return this;
    }
}
