/*
 * Builds the simulation's command wiring from an IoC container and starts or stops a local
 * connection source. The constructor builds the dispatchers and command builder first and binds
 * commands second; this order matters because registration uses the objects just built. Local
 * commands go to a ConnectionDispatcher. Network event codes are bound either with
 * NetworkEventDispatcher.BindCommand or with AddCommand on the INetworkEvents object.
 * OnStartRequested connects the local source and OnStopRequested disconnects it.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class ServiceWiring : IStartable
{
	private IContainer ioc;

	public ServiceWiring(IContainer container)
	{
		this.ioc = container;
		this.buildDependencies();
		this.registerCommands();
	}

	private void buildDependencies()
	{
		this.commandDispatcher = new CommandDispatcher();
		// CommandBuilder and NetworkEventDispatcher come from the container, while the
		// ConnectionDispatcher is created directly.
		this.commandBuilder = this.ioc.Build<CommandBuilder>();
		this.eventDispatcher = this.ioc.Build<NetworkEventDispatcher>();
		// The cast uses as, so if the container's IEventDispatcher does not implement
		// INetworkEvents, networkEvents is null and the next line throws NullReferenceException.
		this.networkEvents = (this.ioc.Build<IEventDispatcher>() as INetworkEvents);
		// Hands the NetworkEventDispatcher to the network events object through its atij member
		// before any commands are added.
		this.networkEvents.atij = this.eventDispatcher;
		// byb is built from both dispatchers and kept as localSource, which start and stop use.
		this.localSource = new byb(this.commandDispatcher, this.eventDispatcher);
	}

	private void registerCommands()
	{
		this.registerLocalCommands(this.commandDispatcher);
		// Local commands are registered before network ones, and both are passed the instances
		// built earlier.
		this.registerNetworkCommands(this.networkEvents);
	}

	private void registerNetworkCommands(IEventDispatcher dispatcher)
	{
		// Each line binds one network event code to a freshly built command, with the payload type
		// given as the generic argument. Lines that call dispatcher use the same object as
		// networkEvents, since registerCommands passes it in.
		this.eventDispatcher.BindCommand<GameLostDependency>(NetworkEvent.MachineDestroyed, this.commandBuilder.Build<ApplyDataCommand>());
		this.eventDispatcher.BindCommand<SerializableBase>(NetworkEvent.RequestRespawnPoint, this.commandBuilder.Build<ctg>());
		dispatcher.AddCommand<TransformSnapshot>(NetworkEvent.FreeRespawnPoint, this.commandBuilder.Build<FreeRespawnPointCommand>());
		dispatcher.AddCommand<GameLostDependency>(NetworkEvent.OnConnectedToRoom, this.commandBuilder.Build<RequestSpawnPointCommand2>());
		// SetDispatcher gives this command the local ConnectionDispatcher; it is the only network
		// command here that receives one.
		dispatcher.AddCommand<TransformSnapshot>(NetworkEvent.FreeSpawnPoint, this.commandBuilder.Build<SpawnMachineCommand>().SetDispatcher(this.commandDispatcher));
		this.networkEvents.AddCommand<TeamDeathMatchStateData>(NetworkEvent.TeamDeathMatchState, this.commandBuilder.Build<ApplyStateCommand>());
		this.networkEvents.AddCommand<SessionSaveData>(NetworkEvent.CurrentGameTime, this.commandBuilder.Build<GameTimeCommand>());
		this.networkEvents.AddCommand<GameLostDependency>(NetworkEvent.GameWon, this.commandBuilder.Build<GameWonCommand2>());
		this.networkEvents.AddCommand<GameLostDependency>(NetworkEvent.GameLost, this.commandBuilder.Build<GameLostCommand2>());
		this.networkEvents.AddCommand<InGameStatEntry>(NetworkEvent.UpdateGameStats, this.commandBuilder.Build<ScoreUpdateCommand>());
		this.networkEvents.AddCommand<SpawnDataSerializable>(NetworkEvent.GameModeSettings, this.commandBuilder.Build<ApplyEffectCommand>());
		this.eventDispatcher.BindCommand<StringNetworkData>(NetworkEvent.RequestSpawnPoint, this.commandBuilder.Build<SpawnPointCommand>());
		this.eventDispatcher.BindCommand<ShotMessage>(NetworkEvent.FireWeaponAtPlayer, this.commandBuilder.Build<DestroyCubeCommand>());
		this.networkEvents.AddCommand<ShotMessage>(NetworkEvent.DestroyCube, this.commandBuilder.Build<WeaponFireCommand>());
		this.networkEvents.AddCommand<CountAndValueData>(NetworkEvent.AwardedClockCyclesConfirmed, this.commandBuilder.Build<DataCommand>());
		this.eventDispatcher.BindCommand<ClockAward>(NetworkEvent.AwardClockCyclesRequest, this.commandBuilder.Build<cya>());
		this.eventDispatcher.BindCommand<OwnerIdMessage>(NetworkEvent.RequestFirstRadarDetection, this.commandBuilder.Build<cch>());
		this.eventDispatcher.BindCommand<HardwareTargetPacket>(NetworkEvent.HealSelf, this.commandBuilder.Build<SayMessageCommand>());
		this.eventDispatcher.BindCommand<IntListPayload>(NetworkEvent.AssistBonusRequest, this.commandBuilder.Build<KillAssistCommand>());
		this.eventDispatcher.BindCommand<NestedUintMap>(NetworkEvent.DestroyCubesBonusRequest, this.commandBuilder.Build<DestroyedCubesStat>());
		this.eventDispatcher.BindCommand<NestedUintMap>(NetworkEvent.ProtectTeamMateBonusRequest, this.commandBuilder.Build<DestroyedCubesStatRecorder>());
		this.eventDispatcher.BindCommand<NestedUintMap>(NetworkEvent.HealCubesBonusRequest, this.commandBuilder.Build<HealCubesStatRecorder>());
		this.eventDispatcher.BindCommand<SmallIntPacket>(NetworkEvent.HeallingAssistBonusRequest, this.commandBuilder.Build<HealAssistCommand>());
		this.eventDispatcher.BindCommand<GameLostDependency>(NetworkEvent.AlignmentRectifierStarted, this.commandBuilder.Build<ItemCommand>());
		this.eventDispatcher.BindCommand<EffectEndEvent>(NetworkEvent.HealAlly, this.commandBuilder.Build<WeaponFireCommand2>());
	}

	private void registerLocalCommands(ConnectionDispatcher dispatcher)
	{
		// Two commands are registered for the same OnMachineSpawned local event, in this order.
		dispatcher.RegisterCommand<NetworkLocalEvent>(NetworkLocalEvent.OnMachineSpawned, this.commandBuilder.Build<SpawnedMachineRegistrar>());
		dispatcher.RegisterCommand<NetworkLocalEvent>(NetworkLocalEvent.OnMachineSpawned, this.commandBuilder.Build<MachineSpawnCommand>());
	}

	public void OnStartRequested()
	{
		this.localSource.Connect(string.Empty, 0, null);
	}

	public void OnStopRequested()
	{
		this.localSource.Disconnect();
	}

	private ConnectionDispatcher commandDispatcher;

	private NetworkEventDispatcher eventDispatcher;

	private ni localSource;

	private INetworkEvents networkEvents;

	private CommandBuilder commandBuilder;
}
