using System;
using Svelto.IoC;

internal sealed class LobbyStateWatcher : LobbyStateWriterBase, IInjectionListener {
    private BrawlModel _model;
    private ClanQueryService _services;

    // Initializes a new instance of the LobbyStateWatcher class.
    public LobbyStateWatcher() {
    }

    // Gets or sets the query service.
    [Inject]
    internal ClanQueryService Services {
        private get {
            return _services;
        }
        set {
            _services = value;
        }
    }

    // Sets up dependencies.
    public void OnDependenciesInjected() {
        _model = Services.CreateState();
        _model.Subscribe<LoadoutChangedEvent, SquadRoster>(OnLobbyChanged, (Action<Exception>)null);
    }

    // Handles the framework destroyed event.
    public override void OnFrameworkDestroyed() {
        if (_model != null) {
            _model.Dispose();
            _model = null;
        }
    }

    // Handles a change of the lobby.
    public void OnLobbyChanged(SquadRoster roster) {
        UpdateState(roster);
    }

    // Gets the state name.
    protected override string GetStateName() {
        return GameState.Lobby.ToString();
    }

    private void UpdateState(SquadRoster roster) {
        HasEnded = !roster.IsGroup();
        SaveState(roster);
    }
}
