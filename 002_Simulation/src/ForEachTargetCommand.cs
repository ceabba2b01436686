/// <summary>
/// Command that, once injected with a stat-group list, sends every stat entry of every group to the
/// injected presenter, passing along the level of the group that holds the entry.
/// </summary>
internal sealed class ForEachTargetCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object> {
    private StatGroupListSerializable _statGroups;
    private BattleStatsPresenter _dispatcher;
    [Svelto.IoC.Inject]
    public BattleStatsPresenter Dispatcher {
        get {
            return _dispatcher;
        }
        set {
            _dispatcher = value;
        }
    }
    /// <summary>
    /// Inject must run before Execute. It returns this so the command can be handed straight on for
    /// execution.
    /// </summary>
    public Svelto.Command.ICommand Inject(object dependency) {
        _statGroups = dependency as StatGroupListSerializable;
        return this;
    }
    public void Execute() {
        for (int i = 0; i < _statGroups.GetStatGroups().Count; i++) {
            LootBatch batch = _statGroups.GetStatGroups()[i];
            for (int j = 0; j < batch.GetEntries().Count; j++) {
                StatEntry entry = batch.GetEntries()[j];
                Dispatcher.UpdateStat(batch.GetLevel(), entry.GetStatId(), entry.GetValue());
            }
        }
    }
}
