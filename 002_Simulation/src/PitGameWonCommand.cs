using System.Collections;
using Simulation;
using Svelto.Command;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class PitGameWonCommand : ICommand
{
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
		this.ResultHandler.SetResult(GameStateResult.Won);
		this.Controls.SetEnabled(true);
		this.Resetter.Resume();
		IServiceRequest serviceRequest = this.RequestFactory.Create<RoundResultRequest, bool>(true);
		serviceRequest.Execute();
		this.ShowVictoryScreen();
	}

	private void ShowVictoryScreen()
	{
		GameObject gameObject = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517141111));
		Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517141089), Fabric.EventAction.PlaySound);
		TaskRunner.Instance.Run(this.WaitForAnimation(gameObject.GetComponent<Animation>()));
	}

	private IEnumerator WaitForAnimation(Animation animation)
	{
		while (animation.isPlaying)
		{
			yield return null;
		}
		this.ScreenNavigator.ShowScreen(GuiScreens.BattleStatsScreen);
	}
}
