using Svelto.Context;

internal sealed class PopupMessagePresenter : IWaitForFrameworkDestruction
{
	private readonly InvalidPlacementObserver invalidPlacementObserver;

	private readonly TutorialMessageObserver tutorialMessageObserver;

	private InvalidPlacementType? warning;

	private TutorialMessageData tutorialMessage;

	public PopupMessagePresenter(InvalidPlacementObserver invalidPlacementObserver, TutorialMessageObserver tutorialMessageObserver)
	{
		this.invalidPlacementObserver = invalidPlacementObserver;
		this.tutorialMessageObserver = tutorialMessageObserver;
		invalidPlacementObserver.AddAction(OnInvalidPlacement);
		tutorialMessageObserver.AddAction(OnTutorialMessage);
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		invalidPlacementObserver.RemoveAction(OnInvalidPlacement);
		tutorialMessageObserver.RemoveAction(OnTutorialMessage);
	}

	private void OnInvalidPlacement(ref InvalidPlacementType placementType)
	{
		warning = placementType;
		Utility.Console.LogWarning(string.Concat(PopupMessageCategory.Warning, ": ", placementType));
	}

	private void OnTutorialMessage(ref TutorialMessageData message)
	{
		if (message.justHideExistingMessages)
		{
			tutorialMessage = null;
			warning = null;
			return;
		}
		tutorialMessage = message;
		Utility.Console.Log(string.Concat(PopupMessageCategory.Tutorial, ": ", message.text));
	}
}
