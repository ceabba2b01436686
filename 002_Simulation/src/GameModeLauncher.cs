/// <summary>
/// Turns shortcut and menu requests into game-mode changes, screen switches and commands, each
/// guarded by the session's current state. The match starts (normal, ranked, team deathmatch,
/// sudden death, pit) need the enter-planet dialogue on screen and that mode's availability to be
/// Enabled. They then set the mode on GameModeSelector and only after that show the battle
/// countdown. Build, build-shortcut and test-mode requests are gated instead on garage or build
/// mode and on the session's ShortCutMode. A request that fails its guard does nothing and gives no
/// feedback.
/// </summary>
internal sealed class GameModeLauncher : Svelto.ES.Legacy.IComponent, IEditingHandler, IShortcutsHandler, IShortcutMenuHandler, IRankedMatchHandler, IBuildShortcutHandler, ICharacterSelectHandler, INormalGameHandler, ITestModeHandler, ITeamDeathMatchHandler, ISuddenDeathHandler, IPitGameHandler {
    private GameSessionState sessionState;
    private PlayerLevelGate rankedAvailability;
    private CommandBuilder commandBuilder;
    private SuddenDeathAvailability suddenDeathAvailability;
    private PitAvailability pitAvailability;
    private GameModeSelector gameModeSelector;
    private NormalAvailability normalAvailability;
    private TeamDeathMatchAvailability teamDeathMatchAvailability;

    public GameModeLauncher(CommandBuilder builder, GameSessionState session, NormalAvailability normal, SuddenDeathAvailability suddenDeath, PitAvailability pit, PlayerLevelGate ranked, TeamDeathMatchAvailability teamDeathMatch, GameModeSelector selector) {
        this.commandBuilder = builder;
        this.sessionState = session;
        this.normalAvailability = normal;
        this.rankedAvailability = ranked;
        this.suddenDeathAvailability = suddenDeath;
        this.pitAvailability = pit;
        this.teamDeathMatchAvailability = teamDeathMatch;
        this.gameModeSelector = selector;
    }

    void IRankedMatchHandler.StartRankedMatch() {
        // Any availability other than Enabled, or any other screen, makes the call do nothing.
        if (this.IsOnPlanetDialogue() && this.rankedAvailability.GetAvailability() == GameModeAvailabilityState.Enabled) {
            this.gameModeSelector.SetGameMode(GameModeType.Ranked);
            // The mode is set first, so it is already in place when the countdown screen is shown.
            this.sessionState.ShowScreen(GuiScreens.BattleCountdown);
        }
    }

    void ITeamDeathMatchHandler.StartTeamDeathMatch() {
        if (this.IsOnPlanetDialogue() && this.teamDeathMatchAvailability.GetAvailability() == GameModeAvailabilityState.Enabled) {
            this.gameModeSelector.SetGameMode(GameModeType.TeamDeathMatch);
            this.sessionState.ShowScreen(GuiScreens.BattleCountdown);
        }
    }

    void IShortcutMenuHandler.EnterBuildMode() {
        // Works only from the garage, and only when the shortcut mode is AllShortCuts or
        // OnlyGUINoSwitching; BuildShortCuts alone does not allow entering build mode here.
        if (this.sessionState.IsInGarage()) {
            if (this.sessionState.GetShortCutMode() == ShortCutMode.AllShortCuts || this.sessionState.GetShortCutMode() == ShortCutMode.OnlyGUINoSwitching) {
                // The request is sent through SubmitRequestCommand, carrying LobbyRoomOptions
                // built from a stored string and true.
                LobbyRoomOptions options = new LobbyRoomOptions(ObfuscatedStrings.GetString(1517081315), true);
                this.commandBuilder.Build<SubmitRequestCommand>().Inject(options).Execute();
            }
        }
    }

    void IBuildShortcutHandler.OnBuildShortcutRequested() {
        // The reverse of the check above: this works only in build mode, and only when the
        // shortcut mode is exactly BuildShortCuts.
        if (this.sessionState.IsInBuildMode() && this.sessionState.GetShortCutMode() == ShortCutMode.BuildShortCuts) {
            LobbyRoomOptions options = new LobbyRoomOptions(ObfuscatedStrings.GetString(1517090801), true);
            this.commandBuilder.Build<BuildShortcutCommand>().Inject(options).Execute();
        }
    }

    void IShortcutsHandler.JoinBrawl() {
        if (this.IsOnPlanetDialogue()) {
            this.commandBuilder.Build<JoinBrawlCommand>().Execute();
        }
    }

    /// <summary>
    /// Shared guard for the match starts, brawl and character select.
    /// </summary>
    private bool IsOnPlanetDialogue() {
        return (this.sessionState.GetCurrentScreen() == GuiScreens.EnterPlanetDialogue);
    }

    public void StartNormalGame() {
        if (this.IsOnPlanetDialogue() && this.normalAvailability.GetAvailability() == GameModeAvailabilityState.Enabled) {
            this.gameModeSelector.SetGameMode(GameModeType.Normal);
            this.sessionState.ShowScreen(GuiScreens.BattleCountdown);
        }
    }

    public void OpenTestMode() {
        if (this.sessionState.IsInBuildMode()) {
            // Test mode accepts any of the three shortcut modes this class checks for, but only
            // while in build mode.
            if (this.sessionState.GetShortCutMode() == ShortCutMode.AllShortCuts || this.sessionState.GetShortCutMode() == ShortCutMode.OnlyGUINoSwitching || this.sessionState.GetShortCutMode() == ShortCutMode.BuildShortCuts) {
                this.sessionState.ShowScreen(GuiScreens.TestMode);
            }
        }
    }

    public void OpenCharacterSelect() {
        if (this.IsOnPlanetDialogue()) {
            this.commandBuilder.Build<OpenAvatarSelectionCommand>().Execute();
        }
    }

    public void StartSuddenDeath() {
        if (this.IsOnPlanetDialogue() && this.suddenDeathAvailability.GetAvailability() == GameModeAvailabilityState.Enabled) {
            this.gameModeSelector.SetGameMode(GameModeType.SuddenDeath);
            this.sessionState.ShowScreen(GuiScreens.BattleCountdown);
        }
    }

    public void StartPitGame() {
        if (this.IsOnPlanetDialogue() && this.pitAvailability.GetAvailability() == GameModeAvailabilityState.Enabled) {
            this.gameModeSelector.SetGameMode(GameModeType.Pit);
            this.sessionState.ShowScreen(GuiScreens.BattleCountdown);
        }
    }
}
