/*
 * Wires network events to the commands that handle them. A subclass calls Initialise once with a
 * command builder and two dispatchers. Initialise stores them, then registers connection-level
 * commands on the connection dispatcher and game commands on the event dispatcher. The game
 * registrations depend on the game mode read at that moment: a per-mode block comes first, then a
 * set shared by every mode. The type argument of each AddCommand names the payload the event
 * carries, and it matches the data type the command is injected with.
 */
using Network.Events;

internal abstract class NetworkEventBinder
{
    /// <summary>
    /// Does no work; nothing is registered until a subclass calls Initialise.
    /// </summary>
    protected NetworkEventBinder()
    {}

    /// <summary>
    /// The fields are assigned before either registration method runs, because both methods read
    /// them and SpawnMachineCommand's registration also passes the connection dispatcher on. Each
    /// call builds and adds a full new set of commands; the method does not check whether it has
    /// already run.
    /// </summary>
    protected void Initialise(CommandBuilder commandBuilder, ConnectionDispatcher connectionDispatcher,
                        IEventDispatcher eventDispatcher)
    {
        _commandBuilder = commandBuilder;
        _connectionDispatcher = connectionDispatcher;
        _eventDispatcher = eventDispatcher;
        RegisterConnectionCommands();
        RegisterGameCommands();
    }

    /// <summary>
    /// Registers on the connection dispatcher, keyed by NetworkLocalEvent for the machine-spawned
    /// event and by NetworkEvent for the connection failures.
    /// </summary>
    private void RegisterConnectionCommands()
    {
        // Three commands are added to the same spawned-machine event, in the order registrar,
        // spawn, logger.
        _connectionDispatcher.AddCommand<NetworkLocalEvent>(NetworkLocalEvent.OnMachineSpawned, _commandBuilder.Build<SpawnedMachineRegistrar>());
        _connectionDispatcher.AddCommand<NetworkLocalEvent>(NetworkLocalEvent.OnMachineSpawned, _commandBuilder.Build<MachineSpawnCommand>());
        _connectionDispatcher.AddCommand<NetworkLocalEvent>(NetworkLocalEvent.OnMachineSpawned, _commandBuilder.Build<SpawnedMachineLogger>());
        // Connection lost and disconnected from server both show the confirmation popup, while a
        // failed connection gets its own command. Build is called separately for every
        // registration, including repeats of the same command type.
        _connectionDispatcher.AddCommand<NetworkEvent>(NetworkEvent.OnConnectionLost, _commandBuilder.Build<ShowConfirmPopupCommand>());
        _connectionDispatcher.AddCommand<NetworkEvent>(NetworkEvent.OnFailedToConnectToServer, _commandBuilder.Build<FailedConnectCommand>());
        _connectionDispatcher.AddCommand<NetworkEvent>(NetworkEvent.OnDisconnectedFromServer, _commandBuilder.Build<ShowConfirmPopupCommand>());
        // Each of the three connection-failure events also gets a refresh-data command, added
        // after its popup or failure command.
        _connectionDispatcher.AddCommand<NetworkEvent>(NetworkEvent.OnConnectionLost, _commandBuilder.Build<RefreshDataCommand>());
        _connectionDispatcher.AddCommand<NetworkEvent>(NetworkEvent.OnFailedToConnectToServer, _commandBuilder.Build<RefreshDataCommand>());
        _connectionDispatcher.AddCommand<NetworkEvent>(NetworkEvent.OnDisconnectedFromServer, _commandBuilder.Build<RefreshDataCommand>());
    }

    /// <summary>
    /// Chooses the mode-specific handlers from PlatformInfo.GetGameMode() at call time, so a later
    /// mode change does not re-register anything here.
    /// </summary>
    private void RegisterGameCommands()
    {
        // No default case exists, so a mode not listed below gets only the shared registrations
        // after the switch.
        switch (PlatformInfo.GetGameMode())
        {
            // Normal and Ranked share the largest set: base and fusion-tower events, core pickup
            // and drop, megabot events, shields, surrender voting and the base-destroyed win and
            // loss events.
            case GameModeType.Normal:
            case GameModeType.Ranked:
                // GameGuidValidated gets three commands here: spawn-point request, log and sync.
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameGuidValidated, _commandBuilder.Build<RequestSpawnPointCommand2>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameGuidValidated, _commandBuilder.Build<GuidValidatedLogCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameGuidValidated, _commandBuilder.Build<GuidValidatedSyncCommand>());
                _eventDispatcher.AddCommand<TurretSyncMessage>(NetworkEvent.TeamBase, _commandBuilder.Build<TeamBaseCommand>());
                _eventDispatcher.AddCommand<ShipStateSnapshot>(NetworkEvent.FusionTower, _commandBuilder.Build<FusionTowerSpawnCommand>());
                // DestroyBaseCube and DestroyTowerCube both carry a ShotMessage but go to
                // different commands.
                _eventDispatcher.AddCommand<ShotMessage>(NetworkEvent.DestroyBaseCube, _commandBuilder.Build<WeaponTargetCommand>());
                _eventDispatcher.AddCommand<ShotMessage>(NetworkEvent.DestroyTowerCube, _commandBuilder.Build<FusionTowerCommand>());
                _eventDispatcher.AddCommand<IntPairSerializable>(NetworkEvent.FusionTowerRespawn, _commandBuilder.Build<FusionTowerRespawnCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.RespawnCooldownExpired, _commandBuilder.Build<TargetRemovalCommand>());
                _eventDispatcher.AddCommand<SerializableBase>(NetworkEvent.PreSpawnCoreNotification, _commandBuilder.Build<ServiceCommand>());
                _eventDispatcher.AddCommand<PositionMessage2>(NetworkEvent.SpawnCore, _commandBuilder.Build<SelectCommand>());
                _eventDispatcher.AddCommand<SerializableBase>(NetworkEvent.CoreExpired, _commandBuilder.Build<RefreshStateCommand>());
                // MegabotExpiredCommand handles both MegabotExpired and SpawnMegabot; its Inject
                // takes MegabotExpiredData, so both events are typed with that payload.
                _eventDispatcher.AddCommand<MegabotExpiredData>(NetworkEvent.MegabotExpired, _commandBuilder.Build<MegabotExpiredCommand>());
                _eventDispatcher.AddCommand<IndexMessage>(NetworkEvent.PickupCore, _commandBuilder.Build<DispatchCommand3>());
                _eventDispatcher.AddCommand<PositionMessage>(NetworkEvent.DropCore, _commandBuilder.Build<PayloadCommand>());
                _eventDispatcher.AddCommand<BoolPairMessage>(NetworkEvent.SetShieldStates, _commandBuilder.Build<RepositoryQueryCommand>());
                _eventDispatcher.AddCommand<MegabotExpiredData>(NetworkEvent.SpawnMegabot, _commandBuilder.Build<MegabotExpiredCommand>());
                // FreeRespawnPoint and SetRespawnWaitingTime are registered identically in Normal,
                // Ranked, Pit and TeamDeathMatch.
                _eventDispatcher.AddCommand<TransformSnapshot>(NetworkEvent.FreeRespawnPoint, _commandBuilder.Build<FreeRespawnPointCommand>());
                _eventDispatcher.AddCommand<KeyBindingData>(NetworkEvent.SetRespawnWaitingTime, _commandBuilder.Build<DispatchActionCommand>());
                // Base-destroyed results go to GameWonCommand and GameLostCommand here, while
                // plain GameWon and GameLost go to the variants with a 2 suffix.
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameWonBaseDestroyed, _commandBuilder.Build<GameWonCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameLostBaseDestroyed, _commandBuilder.Build<GameLostCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameWon, _commandBuilder.Build<GameWonCommand2>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameLost, _commandBuilder.Build<GameLostCommand2>());
                // For surrender voting, the start and current votes carry a BoolListData, the
                // decline carries an IntFloatPacket and the times carry a PackedIntMessage.
                _eventDispatcher.AddCommand<BoolListData>(NetworkEvent.SurrenderVoteStarted, _commandBuilder.Build<ApplyStatsCommand>());
                _eventDispatcher.AddCommand<BoolListData>(NetworkEvent.CurrentSurrenderVotes, _commandBuilder.Build<ExecuteActionCommand>());
                _eventDispatcher.AddCommand<IntFloatPacket>(NetworkEvent.SurrenderDeclined, _commandBuilder.Build<SurrenderDeclinedCommand>());
                _eventDispatcher.AddCommand<PackedIntMessage>(NetworkEvent.SetSurrenderTimes, _commandBuilder.Build<ForwardedActionCommand>());
                _eventDispatcher.AddCommand<FlagMessage>(NetworkEvent.PlayerThreateningBase, _commandBuilder.Build<ConditionalCommand>());
                // PlayerThreateningBase, RemoteEnemySpotted and CurrentGameTime appear again,
                // unchanged, in the SuddenDeath block.
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.RemoteEnemySpotted, _commandBuilder.Build<EnemySpottedCommand>());
                _eventDispatcher.AddCommand<SessionSaveData>(NetworkEvent.CurrentGameTime, _commandBuilder.Build<GameTimeCommand>());
                // Normal, Ranked, SuddenDeath and Pit send GameModeSettings as
                // GameModeSettingsData to ForwardNotificationCommand; TeamDeathMatch types the
                // same event differently.
                _eventDispatcher.AddCommand<GameModeSettingsData>(NetworkEvent.GameModeSettings, _commandBuilder.Build<ForwardNotificationCommand>());
                break;
            // SuddenDeath registers no FreeRespawnPoint, SetRespawnWaitingTime, base or surrender
            // handlers, and its GameWon goes to BattleWonCommand rather than to a GameWonCommand.
            case GameModeType.SuddenDeath:
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameGuidValidated, _commandBuilder.Build<RequestSpawnPointCommand2>());
                _eventDispatcher.AddCommand<FlagMessage>(NetworkEvent.PlayerThreateningBase, _commandBuilder.Build<ConditionalCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.RemoteEnemySpotted, _commandBuilder.Build<EnemySpottedCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameWon, _commandBuilder.Build<BattleWonCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameLost, _commandBuilder.Build<GameLostCommand2>());
                _eventDispatcher.AddCommand<SessionSaveData>(NetworkEvent.CurrentGameTime, _commandBuilder.Build<GameTimeCommand>());
                _eventDispatcher.AddCommand<GameModeSettingsData>(NetworkEvent.GameModeSettings, _commandBuilder.Build<ForwardNotificationCommand>());
                break;
            // Pit is the only mode that uses RequestSpawnPointCommand, without the 2 suffix, for
            // GameGuidValidated and SessionSaveCommand instead of GameTimeCommand for
            // CurrentGameTime. It is also the only mode with leaderboard and PitModeState
            // handlers.
            case GameModeType.Pit:
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameGuidValidated, _commandBuilder.Build<RequestSpawnPointCommand>());
                _eventDispatcher.AddCommand<SessionSaveData>(NetworkEvent.CurrentGameTime, _commandBuilder.Build<SessionSaveCommand>());
                _eventDispatcher.AddCommand<TransformSnapshot>(NetworkEvent.FreeRespawnPoint, _commandBuilder.Build<FreeRespawnPointCommand>());
                _eventDispatcher.AddCommand<ItemSlotMessage>(NetworkEvent.PitLeaderBoardUpdate, _commandBuilder.Build<PitLeaderboardCommand>());
                // Win and loss go to Pit-specific commands instead of GameWonCommand2 and
                // GameLostCommand2.
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameWon, _commandBuilder.Build<PitGameWonCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameLost, _commandBuilder.Build<DefeatCommand>());
                _eventDispatcher.AddCommand<KeyBindingData>(NetworkEvent.SetRespawnWaitingTime, _commandBuilder.Build<DispatchActionCommand>());
                _eventDispatcher.AddCommand<WeaponStatsPacket>(NetworkEvent.PitModeState, _commandBuilder.Build<ProcessInventoryCommand>());
                _eventDispatcher.AddCommand<GameModeSettingsData>(NetworkEvent.GameModeSettings, _commandBuilder.Build<ForwardNotificationCommand>());
                break;
            // TeamDeathMatch reuses the respawn and surrender handlers of Normal, sends both
            // base-destroyed and plain results to the 2-suffixed commands, and adds a
            // TeamDeathMatchState handler.
            case GameModeType.TeamDeathMatch:
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameGuidValidated, _commandBuilder.Build<RequestSpawnPointCommand2>());
                _eventDispatcher.AddCommand<TransformSnapshot>(NetworkEvent.FreeRespawnPoint, _commandBuilder.Build<FreeRespawnPointCommand>());
                _eventDispatcher.AddCommand<KeyBindingData>(NetworkEvent.SetRespawnWaitingTime, _commandBuilder.Build<DispatchActionCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameWonBaseDestroyed, _commandBuilder.Build<GameWonCommand2>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameLostBaseDestroyed, _commandBuilder.Build<GameLostCommand2>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameWon, _commandBuilder.Build<GameWonCommand2>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.GameLost, _commandBuilder.Build<GameLostCommand2>());
                _eventDispatcher.AddCommand<BoolListData>(NetworkEvent.SurrenderVoteStarted, _commandBuilder.Build<ApplyStatsCommand>());
                _eventDispatcher.AddCommand<BoolListData>(NetworkEvent.CurrentSurrenderVotes, _commandBuilder.Build<ExecuteActionCommand>());
                _eventDispatcher.AddCommand<IntFloatPacket>(NetworkEvent.SurrenderDeclined, _commandBuilder.Build<SurrenderDeclinedCommand>());
                _eventDispatcher.AddCommand<PackedIntMessage>(NetworkEvent.SetSurrenderTimes, _commandBuilder.Build<ForwardedActionCommand>());
                _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.RemoteEnemySpotted, _commandBuilder.Build<EnemySpottedCommand>());
                _eventDispatcher.AddCommand<SessionSaveData>(NetworkEvent.CurrentGameTime, _commandBuilder.Build<GameTimeCommand>());
                _eventDispatcher.AddCommand<TeamDeathMatchStateData>(NetworkEvent.TeamDeathMatchState, _commandBuilder.Build<ApplyStateCommand>());
                // Unlike the other modes, GameModeSettings is typed here as SpawnDataSerializable
                // and handled by ApplyEffectCommand.
                _eventDispatcher.AddCommand<SpawnDataSerializable>(NetworkEvent.GameModeSettings, _commandBuilder.Build<ApplyEffectCommand>());
                break;
        }
        // From here on, the registrations apply in every mode, including a mode without a case
        // above, and they are added after the mode-specific ones.
        _eventDispatcher.AddCommand<IntegerNetworkData>(NetworkEvent.PostFullHeal, _commandBuilder.Build<PostFullHealCommand>());
        _eventDispatcher.AddCommand<SlotTimestampData>(NetworkEvent.UpdateGameScore, _commandBuilder.Build<AddScoreCommand>());
        // Score and stats updates use separate payloads: SlotTimestampData for the score and
        // InGameStatEntry for the stats.
        _eventDispatcher.AddCommand<InGameStatEntry>(NetworkEvent.UpdateGameStats, _commandBuilder.Build<ScoreUpdateCommand>());
        _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.OnConnectedToRoom, _commandBuilder.Build<RoomConnectedCommand>());
        _eventDispatcher.AddCommand<SerializableBase>(NetworkEvent.BonusesFlushDone, _commandBuilder.Build<ForwardingCommand>());
        _eventDispatcher.AddCommand<SerializableBase>(NetworkEvent.SendBonus, _commandBuilder.Build<TriggerCommand>());
        _eventDispatcher.AddCommand<StatGroupListSerializable>(NetworkEvent.InitialiseGameStats, _commandBuilder.Build<ForEachTargetCommand>());
        // SetDispatcher is chained on the built command and its result is what gets registered.
        // This gives the spawn-machine command the connection dispatcher, the same one that holds
        // the OnMachineSpawned handlers registered earlier.
        _eventDispatcher.AddCommand<TransformSnapshot>(NetworkEvent.FreeSpawnPoint, _commandBuilder.Build<SpawnMachineCommand>().SetDispatcher(_connectionDispatcher));
        _eventDispatcher.AddCommand<TransformSnapshot2>(NetworkEvent.RegisterNewMachine, _commandBuilder.Build<DispatchCommand>());
        _eventDispatcher.AddCommand<PlayerSpawnMessage>(NetworkEvent.RegisterExistingMachine, _commandBuilder.Build<RegisterExistingMachineCommand>());
        _eventDispatcher.AddCommand<ClientUnregisteredData>(NetworkEvent.ClientUnregistered, _commandBuilder.Build<RemovePlayerCommand>());
        _eventDispatcher.AddCommand<ActionPayload>(NetworkEvent.MachineDestroyedConfirmed, _commandBuilder.Build<CubeCountCommand>());
        _eventDispatcher.AddCommand<ClockCyclesPerPlayerData>(NetworkEvent.AwardedClockCyclesPerPlayerList, _commandBuilder.Build<ClockCyclesListCommand>());
        _eventDispatcher.AddCommand<TileFlagsSerializer>(NetworkEvent.OnServerReceivedInputChange, _commandBuilder.Build<InventoryPurchaseCommand>());
        // DestroyCube is handled in every mode, unlike the mode-specific DestroyBaseCube and
        // DestroyTowerCube above.
        _eventDispatcher.AddCommand<ShotMessage>(NetworkEvent.DestroyCube, _commandBuilder.Build<WeaponFireCommand>());
        _eventDispatcher.AddCommand<TransformPacket>(NetworkEvent.FireWeaponEffect, _commandBuilder.Build<FireWeaponEffectCommand>());
        _eventDispatcher.AddCommand<WeaponShotState>(NetworkEvent.FireMiss, _commandBuilder.Build<FireWeaponCommand2>());
        _eventDispatcher.AddCommand<ShipBlueprint>(NetworkEvent.MultipleFireMisses, _commandBuilder.Build<MultipleFireMissesCommand>());
        // TimeToGameStart carries SessionSaveData, the same payload type as CurrentGameTime in the
        // mode-specific blocks.
        _eventDispatcher.AddCommand<SessionSaveData>(NetworkEvent.TimeToGameStart, _commandBuilder.Build<ApplyDamageCommand>());
        _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.EndGame, _commandBuilder.Build<OpenBattleStatsCommand>());
        // All seven team-base events carry a RobotMotionState, and each has its own command.
        _eventDispatcher.AddCommand<RobotMotionState>(NetworkEvent.TeamBaseState, _commandBuilder.Build<TeamBaseStateCommand>());
        _eventDispatcher.AddCommand<RobotMotionState>(NetworkEvent.TeamBaseCaptureStart, _commandBuilder.Build<TeamBaseCaptureStartCommand>());
        _eventDispatcher.AddCommand<RobotMotionState>(NetworkEvent.TeamBaseCaptureReset, _commandBuilder.Build<SubmitDataCommand>());
        _eventDispatcher.AddCommand<RobotMotionState>(NetworkEvent.TeamBaseCaptureStop, _commandBuilder.Build<PayloadServiceCommand>());
        _eventDispatcher.AddCommand<RobotMotionState>(NetworkEvent.TeamBaseSectionComplete, _commandBuilder.Build<ForwardDataCommand>());
        _eventDispatcher.AddCommand<RobotMotionState>(NetworkEvent.TeamBaseFinalSectionComplete, _commandBuilder.Build<TeamBaseFinalSectionCommand>());
        _eventDispatcher.AddCommand<RobotMotionState>(NetworkEvent.TeamBaseInitialise, _commandBuilder.Build<TeamBaseInitialiseCommand>());
        // GetClientPings and SetClientPing share the WeaponSpinData payload but go to different
        // commands.
        _eventDispatcher.AddCommand<WeaponSpinData>(NetworkEvent.GetClientPings, _commandBuilder.Build<SetClientPingCommand>());
        _eventDispatcher.AddCommand<WeaponSpinData>(NetworkEvent.SetClientPing, _commandBuilder.Build<TimedEffectCommand>());
        _eventDispatcher.AddCommand<NoPayloadData>(NetworkEvent.OnClientExitWorld, _commandBuilder.Build<RemoveUnassignedPlayerCommand>());
        _eventDispatcher.AddCommand<ErrorResponse>(NetworkEvent.WarnPlayer, _commandBuilder.Build<ShowErrorCommand>());
        _eventDispatcher.AddCommand<AlignmentEffectData>(NetworkEvent.AlignmentRectifierStarted, _commandBuilder.Build<ItemCommand>());
        _eventDispatcher.AddCommand<CountAndValueData>(NetworkEvent.AwardedClockCyclesConfirmed, _commandBuilder.Build<DataCommand>());
        _eventDispatcher.AddCommand<PermissionResult>(NetworkEvent.ConfirmFirstRadarDetection, _commandBuilder.Build<LaunchCommand>());
        _eventDispatcher.AddCommand<PermissionResult>(NetworkEvent.ConfirmFirstSpotting, _commandBuilder.Build<SpottingCommand>());
        _eventDispatcher.AddCommand<ActionData>(NetworkEvent.MapPingEvent, _commandBuilder.Build<PlayerActionCommand>());
        _eventDispatcher.AddCommand<HardwareTargetPacket>(NetworkEvent.HealSelfResponse, _commandBuilder.Build<SayMessageCommand>());
        _eventDispatcher.AddCommand<IdentifierMessage>(NetworkEvent.DestroyHealCubesPointsAwarded, _commandBuilder.Build<HealCubesPointsCommand>());
        _eventDispatcher.AddCommand<ActionPayload>(NetworkEvent.ConfirmedKill, _commandBuilder.Build<DispatchDataCommand>());
        _eventDispatcher.AddCommand<PlacementMessage2>(NetworkEvent.SendPlayerBuffs, _commandBuilder.Build<DispatchRequestCommand>());
        _eventDispatcher.AddCommand<ItemSerializable>(NetworkEvent.LockOnNotificationBroadcast, _commandBuilder.Build<LockOnNotificationCommand>());
        _eventDispatcher.AddCommand<ShieldRequest>(NetworkEvent.SpawnShield, _commandBuilder.Build<ShieldPlacementCommand>());
        // MakeInvisible and MakeVisible both take VisibilityChangeData, and each has its own
        // command.
        _eventDispatcher.AddCommand<VisibilityChangeData>(NetworkEvent.MakeInvisible, _commandBuilder.Build<WeaponFiredCommand>());
        _eventDispatcher.AddCommand<VisibilityChangeData>(NetworkEvent.MakeVisible, _commandBuilder.Build<FireWeaponCommand>());
        _eventDispatcher.AddCommand<ReadyStatePacket>(NetworkEvent.ActivateTeleportEffect, _commandBuilder.Build<TeleportEffectCommand>());
        _eventDispatcher.AddCommand<TransformSyncData>(NetworkEvent.SpawnEmpLocator, _commandBuilder.Build<EmpLocatorCommand>());
        _eventDispatcher.AddCommand<StatusPacket>(NetworkEvent.SpawnEmpMachineEffect, _commandBuilder.Build<StunnedMachineCommand>());
        _eventDispatcher.AddCommand<WeaponLoadoutData>(NetworkEvent.BroadcastWeaponSelect, _commandBuilder.Build<ActionCommand>());
        _eventDispatcher.AddCommand<WeaponFireMessage>(NetworkEvent.StopNanoBeam, _commandBuilder.Build<StopNanoBeamCommand>());
        _eventDispatcher.AddCommand<EffectEndEvent>(NetworkEvent.HealAllyResponse, _commandBuilder.Build<WeaponFireCommand2>());
        _eventDispatcher.AddCommand<EnergyModuleData>(NetworkEvent.EnergyModuleActivated, _commandBuilder.Build<EnergyModuleCommand>());
    }

    /// <summary>
    /// Only Initialise sets these fields. Until it runs they are null, and the private registration
    /// methods are called only after they are assigned.
    /// </summary>
    private CommandBuilder _commandBuilder;
    private ConnectionDispatcher _connectionDispatcher;
    private IEventDispatcher _eventDispatcher;
}
