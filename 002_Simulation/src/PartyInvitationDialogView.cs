using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class PartyInvitationDialogView : MonoBehaviour, IChainListener, IInjectionListener
{
	public UITexture inviterAvatar;

	public UILabel inviterName;

	[Inject]
	internal PartyInvitationPresenter Presenter { private get; set; }

	public void OnDependenciesInjected()
	{
		Presenter.SetDialogView(this);
	}

	public void Listen(object message)
	{
		Presenter.HandleMessage(message);
	}

	public void DispatchMessage(object message)
	{
		new BubbleSignal<IChainRoot>(transform).Dispatch(message);
	}

	public void SetInviterAvatar(Texture2D texture)
	{
		if (inviterAvatar != null)
		{
			inviterAvatar.mainTexture = texture;
		}
	}

	public void SetInviterName(string playerName)
	{
		if (inviterName != null)
		{
			inviterName.text = playerName;
		}
	}
}
