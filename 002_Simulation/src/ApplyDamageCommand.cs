/*
 * Command that passes the payload of an injected SessionSaveData to the injected Lifecycle's pxe
 * method, then logs through Telemetry.LogBareG when that payload is zero or negative.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ApplyDamageCommand : ICommand, IInjectableCommand<object>
{
    private SessionSaveData _message;
    private Lifecycle _damageService;

    [Inject]
    public Lifecycle DamageService
    {
        private get { return _damageService; }
        set { _damageService = value; }
    }

    public ICommand Inject(object dependency)
    {
        // The as cast leaves _message null for any other dependency type, and Execute would then
        // throw on _message.payload.
        _message = dependency as SessionSaveData;
        return this;
    }

    public void Execute()
    {
        DamageService.pxe(_message.payload);
        if (_message.payload <= 0f)
        {
            Telemetry.LogBareG();
        }
    }
}
