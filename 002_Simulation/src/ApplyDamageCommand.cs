using Svelto.Command;
using Svelto.IoC;

internal sealed class ApplyDamageCommand : ICommand, IInjectableCommand<object>
{
    private cxm _message;
    private Lifecycle _damageService;

    [Inject]
    public Lifecycle DamageService
    {
        private get { return _damageService; }
        set { _damageService = value; }
    }

    public ICommand Inject(object dependency)
    {
        _message = dependency as cxm;
        return this;
    }

    public void Execute()
    {
        DamageService.pxe(_message.agea);
        if (_message.agea <= 0f)
        {
            Telemetry.LogBareG();
        }
    }
}
