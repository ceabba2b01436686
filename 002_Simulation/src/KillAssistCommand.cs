/// <summary>
/// Adds one KillAssist stat through IStatsService for each player ID in an injected IntListPayload.
/// </summary>
internal sealed class KillAssistCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object> {
    private IntListPayload payload;
    private IStatsService statsService;

    [Svelto.IoC.Inject]
    public IStatsService Stats {
        private get {
            return statsService;
        }
        set {
            statsService = value;
        }
    }

    public KillAssistCommand() {
    }

    public Svelto.Command.ICommand Inject(object dependency) {
        // Any other dependency type leaves payload null, so Inject must receive an IntListPayload
        // before Execute runs. An ID that appears twice in the list gets the stat added twice.
        this.payload = dependency as IntListPayload;
        return this;
    }

    public void Execute() {
        for (int i = 0; i < this.payload.GetValues().Count; i++) {
            this.Stats.AddStat(this.payload.GetValues()[i], InGameStatId.KillAssist, 1);
        }
    }
}
