using Robocraft.GUI;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class ClanInvitationView : MonoBehaviour, IChainListener
{
	public GameObject inviteClanButton;

	public GameObject closeClanInvitationButton;

	public GameObject dismissSuccesfulPopupButton;

	public GameObject playerNameTextField;

	public GameObject errorLabel;

	private ClanInvitationPresenter _controller;

	public void InjectController(ClanInvitationPresenter controller)
	{
		_controller = controller;
	}

	public void Listen(object message)
	{
		if (_controller != null)
		{
			_controller.OnComponentMessage(message);
		}
	}

	public void BroadcastDownGenericMessage(GenericComponentMessage message)
	{
		new SignalChain(transform).DeepBroadcast(message);
	}

	public void BubbleUpGenericMessage(GenericComponentMessage message)
	{
		new BubbleSignal<IChainRoot>(transform).Dispatch(message);
	}
}
