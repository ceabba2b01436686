using System.Collections;
using Fabric;
using Svelto.Command;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class GameLostCommand2 : ICommand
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
	internal IServiceRequestFactory RequestFactory
	{
		private get;
		set;
	}

	public void Execute()
	{
		this.ResultHandler.SetResult(Simulation.GameStateResult.Lost);
		IServiceRequest serviceRequest = this.RequestFactory.Create<RoundResultRequest, bool>(false);
		serviceRequest.Execute();
		GameObject gameObject = this.GameObjectFactory.Build(ObfuscatedStrings.GetString(1517141049));
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.Pit_End_Defeated), EventAction.PlaySound);
		TaskRunner.Instance.Run(this.WaitForAnimation(gameObject.GetComponent<Animation>()));
	}

	private IEnumerator WaitForAnimation(Animation animation)
	{
		while (animation.isPlaying)
		{
			yield return null;
		}
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.Gui_LevelUp_Close), EventAction.PlaySound);
		this.ScreenNavigator.ShowScreen(GuiScreens.BattleStatsScreen);
	}
}
