using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class ChatChannelTagView : MonoBehaviour, IChainListener
{
	public UILabel label;

	[Inject]
	internal ChatChannelTagPresenter Presenter { private get; set; }

	public void Listen(object message)
	{
		if (message is ContentKey)
		{
			Presenter.OnChannelChanged((ContentKey)message);
		}
	}
}
