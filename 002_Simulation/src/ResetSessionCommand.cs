/*
 * Command whose Execute only calls CountAttempt on the injected ConnectionMonitor.
 */
using Svelto.Command;
using Svelto.IoC;

sealed class ResetSessionCommand : ICommand
{
    private ConnectionMonitor _resetService;

    [Inject]
    internal ConnectionMonitor ResetService { private get { return _resetService; } set { _resetService = value; } }

    public void Execute()
    {
        ResetService.CountAttempt();
    }
}
