/*
 * Handles a won game. Execute records the Won result and resumes the injected
 * MachineFireController. It runs StateCommand if the local player is still an active Player
 * target, then spawns a supernova effect for the injected dependency's team. GameWonCommand2 runs
 * only from the effect's finish callback, so the second stage waits until the effect ends.
 */
using System;
using Simulation;
using Svelto.Command;
using Svelto.IoC;

internal sealed class GameWonCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	private GameLostDependency data;

	private CommandBuilder commandBuilder;

	private TargetingService player;

	private ActiveTargetChecker targetFinder;

	private SupernovaEffectSpawner effectPlayer;

	private MachineFireController scoreboard;

	private GameOutcome stats;

	public GameWonCommand()
	{
	}

	[Inject]
	public CommandBuilder CommandBuilder
	{
		private get
		{
			return this.commandBuilder;
		}
		set
		{
			this.commandBuilder = value;
		}
	}

	[Inject]
	public TargetingService Player
	{
		private get
		{
			return this.player;
		}
		set
		{
			this.player = value;
		}
	}

	[Inject]
	public ActiveTargetChecker TargetFinder
	{
		private get
		{
			return this.targetFinder;
		}
		set
		{
			this.targetFinder = value;
		}
	}

	[Inject]
	public SupernovaEffectSpawner EffectPlayer
	{
		private get
		{
			return this.effectPlayer;
		}
		set
		{
			this.effectPlayer = value;
		}
	}

	[Inject]
	internal MachineFireController Scoreboard
	{
		private get
		{
			return this.scoreboard;
		}
		set
		{
			this.scoreboard = value;
		}
	}

	[Inject]
	public GameOutcome Stats
	{
		private get
		{
			return this.stats;
		}
		set
		{
			this.stats = value;
		}
	}

	public ICommand Inject(object dependency)
	{
		// Expects a GameLostDependency. Its TeamId selects the team the effect is spawned for, and
		// any other dependency type leaves the field null.
		this.data = dependency as GameLostDependency;
		return this;
	}

	public void Execute()
	{
		this.Stats.SetResult(GameStateResult.Won);
		this.Scoreboard.Resume();
		// StateCommand is skipped when the local player's id is not active as a Player target. The
		// effect still plays either way.
		if (this.TargetFinder.IsActive(Simulation.Hardware.Weapons.TargetType.Player, this.Player.GetLocalPlayerId()))
		{
			ICommand command = this.CommandBuilder.Build<StateCommand>();
			command.Execute();
		}
		this.EffectPlayer.SpawnSupernovaEffect(this.data.TeamId, new Action(this.OnEffectFinished));
	}

	/// <summary>
	/// Callback passed to the effect spawner. It builds a new GameWonCommand2 through the
	/// CommandBuilder and executes it.
	/// </summary>
	private void OnEffectFinished()
	{
		ICommand command = this.CommandBuilder.Build<GameWonCommand2>();
		command.Execute();
	}
}
