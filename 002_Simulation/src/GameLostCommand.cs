/*
 * Handles a lost game. It records the Lost result, resumes the session and plays a supernova
 * effect for the dependency's team. When the effect reports completion through a callback, it runs
 * GameLostCommand2. Inject must be given a GameLostDependency before Execute is called.
 */
using System;
using Simulation;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class GameLostCommand : ICommand, IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
	[Inject]
	public CommandBuilder CommandFactory
	{
		private get
		{
			return this._commandFactory;
		}
		set
		{
			this._commandFactory = value;
		}
	}

	[Inject]
	public SupernovaEffectSpawner TransitionService
	{
		private get
		{
			return this._transitionService;
		}
		set
		{
			this._transitionService = value;
		}
	}

	[Inject]
	internal MachineFireController Session
	{
		private get
		{
			return this._session;
		}
		set
		{
			this._session = value;
		}
	}

	[Inject]
	public GameOutcome GameState
	{
		private get
		{
			return this._gameState;
		}
		set
		{
			this._gameState = value;
		}
	}

	public ICommand Inject(object dependency)
	{
		// The as cast yields null for any other type, and Execute then throws when it reads
		// TeamId.
		this._dependency = (dependency as GameLostDependency);
		return this;
	}

	public void Execute()
	{
		this.GameState.SetResult(GameStateResult.Lost);
		this.Session.Resume();
		// ContinueGameLost is passed as the completion callback, so GameLostCommand2 runs only
		// after the spawner invokes it.
		this.TransitionService.SpawnSupernovaEffect(this._dependency.TeamId, new Action(this.ContinueGameLost));
	}

	private void ContinueGameLost()
	{
		ICommand command = this.CommandFactory.Build<GameLostCommand2>();
		command.Execute();
	}

	private GameLostDependency _dependency;

	private CommandBuilder _commandFactory;

	private SupernovaEffectSpawner _transitionService;

	private MachineFireController _session;

	private GameOutcome _gameState;
}
