/*
 * Handles a won battle. It records the Won result, re-enables the HUD, resumes the battle flow,
 * runs a state command if the local player is still an active target, and sends a round result
 * request with true. It then spawns a victory object, posts a sound event and polls the object's
 * Animation every frame through the TaskRunner. Once the animation stops, the battle stats screen
 * opens. All collaborators arrive by property injection before Execute is called.
 */
using System.Collections;
using System.Collections.Generic;
using Fabric;
using Robocraft.GUI;

internal sealed class BattleWonCommand : Svelto.Command.ICommand
{
	private CommandBuilder container;

	private TargetingService teamProvider;

	private ActiveTargetChecker targetValidator;

	private Svelto.Factories.IGameObjectFactory gameObjectFactory;

	private GameOutcome gameStateController;

	private ScreenNavigator screenNavigator;

	private HudPresenter hudPresenter;

	private MachineFireController battleFlow;

	private Svelto.ServiceLayer.IServiceRequestFactory serviceRequestFactory;

	[Svelto.IoC.Inject]
	public CommandBuilder Container
	{
		private get
		{
			return this.container;
		}
		set
		{
			this.container = value;
		}
	}

	[Svelto.IoC.Inject]
	public TargetingService TeamProvider
	{
		private get
		{
			return this.teamProvider;
		}
		set
		{
			this.teamProvider = value;
		}
	}

	[Svelto.IoC.Inject]
	public ActiveTargetChecker TargetValidator
	{
		private get
		{
			return this.targetValidator;
		}
		set
		{
			this.targetValidator = value;
		}
	}

	[Svelto.IoC.Inject]
	public Svelto.Factories.IGameObjectFactory GameObjectFactory
	{
		private get
		{
			return this.gameObjectFactory;
		}
		set
		{
			this.gameObjectFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	public GameOutcome GameStateController
	{
		private get
		{
			return this.gameStateController;
		}
		set
		{
			this.gameStateController = value;
		}
	}

	[Svelto.IoC.Inject]
	public ScreenNavigator ScreenNavigator
	{
		private get
		{
			return this.screenNavigator;
		}
		set
		{
			this.screenNavigator = value;
		}
	}

	[Svelto.IoC.Inject]
	public HudPresenter HudPresenter
	{
		private get
		{
			return this.hudPresenter;
		}
		set
		{
			this.hudPresenter = value;
		}
	}

	[Svelto.IoC.Inject]
	internal MachineFireController BattleFlow
	{
		private get
		{
			return this.battleFlow;
		}
		set
		{
			this.battleFlow = value;
		}
	}

	[Svelto.IoC.Inject]
	internal Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory
	{
		private get
		{
			return this.serviceRequestFactory;
		}
		set
		{
			this.serviceRequestFactory = value;
		}
	}

	/// <summary>
	/// The steps run in this order within one call. The round result request is executed, and its
	/// answer is not awaited before the animation starts.
	/// </summary>
	public void Execute()
	{
		this.GameStateController.SetResult(Simulation.GameStateResult.Won);
		this.HudPresenter.SetEnabled(true);
		this.BattleFlow.Resume();
		if (this.TargetValidator.IsActive(Simulation.Hardware.Weapons.TargetType.Player, this.TeamProvider.GetLocalPlayerId()))
		{
			// Built through the container, so the command receives its own injected dependencies.
			StateCommand stateCommand = this.Container.Build<StateCommand>();
			stateCommand.Execute();
		}
		Svelto.ServiceLayer.IServiceRequest request = (Svelto.ServiceLayer.IServiceRequest)this.ServiceRequestFactory.Create<RoundResultRequest, bool>(true);
		request.Execute();
		this.ShowVictoryAnimation();
	}

	/// <summary>
	/// The spawned object's name and the sound event name both come from keyed string lookups.
	/// </summary>
	private void ShowVictoryAnimation()
	{
		UnityEngine.GameObject gameObject = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517141111));
		Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517141089), Fabric.EventAction.PlaySound);
		UnityEngine.Animation component = gameObject.GetComponent<UnityEngine.Animation>();
		TaskRunner.Instance.Run(this.WaitForAnimation(component));
	}

	/// <summary>
	/// Yields one frame at a time while the clip plays. The screen change happens only after
	/// isPlaying turns false.
	/// </summary>
	private IEnumerator WaitForAnimation(UnityEngine.Animation animation)
	{
		while (animation.isPlaying)
		{
			yield return null;
		}
		this.ScreenNavigator.ShowScreen(GuiScreens.BattleStatsScreen);
	}
}
