internal sealed class HealAssistCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object> {
    private SmallIntPacket payload;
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

    public HealAssistCommand() {
    }

    public Svelto.Command.ICommand Inject(object dependency) {
        this.payload = dependency as SmallIntPacket;
        return this;
    }

    public void Execute() {
        this.Stats.AddStat(this.payload.GetValue(), InGameStatId.HealAssist, 1);
    }
}
