using Simulation.Hardware.Weapons;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;

internal sealed class GameEndEngine : IEngine, ITickable
{
	bool _started;
	bool _ended;

	public GameEndEngine(GameEndObserver observer)
	{
		observer.AddAction(OnSpawnCompleted);
	}

	[Inject]
	internal TargetingService Teams { private get; set; }

	[Inject]
	internal TargetLinkIndex Machines { private get; set; }

	[Inject]
	internal TargetHandlerRegistry Cubes { private get; set; }

	[Inject]
	internal CommandBuilder CommandFactory { private get; set; }

	public void Tick(float deltaSec)
	{
		if (!_started || _ended)
			return;
		int localTeam = Teams.GetTeam(TargetType.Player, Teams.GetLocalPlayerId());
		bool alliesLeft = false;
		bool enemiesLeft = false;
		foreach (int playerId in Teams.aanr(TargetType.Player))
		{
			if (!HasMachineLeft(playerId))
				continue;
			if (Teams.GetTeam(TargetType.Player, playerId) == localTeam)
				alliesLeft = true;
			else
				enemiesLeft = true;
		}
		if (alliesLeft && enemiesLeft)
			return;
		_ended = true;
		if (alliesLeft)
			CommandFactory.Build<GameWonCommand2>().Execute();
		else
			CommandFactory.Build<GameLostCommand2>().Execute();
	}

	bool HasMachineLeft(int playerId)
	{
		int machineId = Machines.GetSecondaryValue(TargetType.Player, playerId);
		return Cubes.IsRegistered(TargetType.Player, machineId) && Cubes.Get(TargetType.Player, machineId).GetPendingCubes().Count > 0;
	}

	void OnSpawnCompleted()
	{
		_started = true;
	}
}
