/*
 * Registers a quit handler once injection completes; on quit the handler calls Telemetry.LogBareD.
 */
using Svelto.IoC;

internal sealed class StartupResetter : IInjectionListener
{
    [Inject] public IFrameworkLifecycle Dispatcher { private get; set; }

    public void OnDependenciesInjected()
    {
        Dispatcher.AddQuitHandler(OnQuit);
    }

    private void OnQuit()
    {
        Telemetry.LogBareD();
    }
}
