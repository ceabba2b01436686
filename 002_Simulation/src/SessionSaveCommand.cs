/*
 * Applies a saved session payload when executed. Inject must run first to supply the
 * SessionSaveData; a parameter of another type leaves it null.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class SessionSaveCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] public LoadingScreenController PersistenceService { private get; set; }
	[Inject] public Lifecycle SessionTracker { private get; set; }
	[Inject] public ReadyGate CacheCleaner { private get; set; }

    public ICommand Inject(object parameter)
    {
		_sessionData = parameter as SessionSaveData;
		return this;
    }

    public void Execute()
    {
		// Order: apply the payload, refresh, restart the lifecycle, then mark the gate ready.
		PersistenceService.Apply(_sessionData.payload);
		PersistenceService.Refresh();
		SessionTracker.Restart();
		CacheCleaner.MarkReady();
	}

	SessionSaveData _sessionData;
}
