/*
 * Runs the loss sequence. Execute records a lost result, disables the HUD, resumes the fire
 * controller, sends a round-result request with false and then shows the defeat screen. The screen
 * object comes from the factory and is labelled with the name for the first id TargetSelector
 * returns for the losing team, and a defeat sound plays. A coroutine waits for the screen's
 * animation to end, then plays a close sound and switches to the battle stats screen. Inject must
 * run before Execute because ShowDefeatScreen reads defeatData.
 */
using System.Collections;
using System.Collections.Generic;
using Fabric;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class DefeatCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	[Inject]
	public CommandBuilder GameState
	{
		private get;
		set;
	}

	[Inject]
	public IGameObjectFactory GameObjectFactory
	{
		private get;
		set;
	}

	[Inject]
	public GameOutcome ResultHandler
	{
		private get;
		set;
	}

	[Inject]
	public ScreenNavigator ScreenNavigator
	{
		private get;
		set;
	}

	[Inject]
	public HudPresenter Controls
	{
		private get;
		set;
	}

	[Inject]
	public NameRegistry LabelFormatter
	{
		private get;
		set;
	}

	[Inject]
	public TargetingService TargetSelector
	{
		private get;
		set;
	}

	[Inject]
	internal MachineFireController Resetter
	{
		private get;
		set;
	}

	[Inject]
	internal IServiceRequestFactory RequestFactory
	{
		private get;
		set;
	}

	public void Execute()
	{
		this.ResultHandler.SetResult(GameStateResult.Lost);
		this.Controls.SetEnabled(false);
		this.Resetter.Resume();
		// The request is created with false as its injected value and runs without an answer
		// attached.
		IServiceRequest serviceRequest = this.RequestFactory.Create<RoundResultRequest, bool>(false);
		serviceRequest.Execute();
		this.ShowDefeatScreen();
	}

	public ICommand Inject(object data)
	{
		// Data of any other type leaves defeatData null, so Execute needs a GameLostDependency
		// here.
		this.defeatData = (data as GameLostDependency);
		return this;
	}

	private void ShowDefeatScreen()
	{
		GameObject gameObject = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517141049));
		IList<int> list = this.TargetSelector.aanu(TargetType.Player, this.defeatData.TeamId);
		// Only the first id is used, so the list must hold at least one entry for this team.
		int turretDesignId = list[0];
		gameObject.GetComponent<VictoryLabelSetter>().SetVictoryLabel(string.Format(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517141024)), this.LabelFormatter.GetName(turretDesignId)));
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.Pit_End_Defeated), EventAction.PlaySound);
		TaskRunner.Instance.Run(this.WaitForAnimation(gameObject.GetComponent<Animation>()));
	}

	private IEnumerator WaitForAnimation(Animation animation)
	{
		// Yielding null waits one frame per check, so navigation happens only after the animation
		// stops.
		while (animation.isPlaying)
		{
			yield return null;
		}
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.Gui_LevelUp_Close), EventAction.PlaySound);
		this.ScreenNavigator.ShowScreen(GuiScreens.BattleStatsScreen);
	}

	private GameLostDependency defeatData;
}
