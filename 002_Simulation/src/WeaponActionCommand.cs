/// <summary>
/// A command that takes a WeaponActionRequest through Inject and, on Execute, calls Connect on the
/// injected ConnectionMonitor with the request's host, port and config. Inject must come first;
/// data of any other type leaves the request null.
/// </summary>
internal sealed class WeaponActionCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    public WeaponActionCommand()
    {
    }

    [Svelto.IoC.Inject]
    internal ConnectionMonitor WeaponService
    {
        private get
        {
            return weaponService;
        }

        set
        {
            weaponService = value;
        }
    }

    public void Execute()
    {
        WeaponService.Connect(request.host, request.port, request.config);
    }

    public Svelto.Command.ICommand Inject(object data)
    {
        request = data as WeaponActionRequest;
        return this;
    }

    private WeaponActionRequest request;

    private ConnectionMonitor weaponService;
}
