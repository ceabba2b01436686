using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class PartyIconView : MonoBehaviour, IChainListener, IInjectionListener
{
	public UIWidget ButtonContainer;

	public int PositionIndex;

	public UITexture PlayerAvatar;

	public UILabel PlayerNameLabel;

	public UIWidget PlusButton;

	public UIWidget LeaderIcon;

	public UIWidget PendingIcon;

	public UIWidget ReadyIcon;

	[Inject]
	internal IMessageHandler Mediator { private get; set; }

	public string PlayerName
	{
		get { return PlayerNameLabel != null ? PlayerNameLabel.text : string.Empty; }
		set
		{
			if (PlayerNameLabel != null)
			{
				PlayerNameLabel.text = value;
			}
		}
	}

	public void OnDependenciesInjected()
	{
		((PartyIconMediator)Mediator).SetView(this);
	}

	public void Listen(object message)
	{
		Mediator.HandleMessage(message);
	}

	public void Dispatch(object message)
	{
		new BubbleSignal<PartyGUIView>(transform).TargetedDispatch(message);
	}

	private void OnClick()
	{
		((PartyIconMediator)Mediator).OnClicked();
	}
}
