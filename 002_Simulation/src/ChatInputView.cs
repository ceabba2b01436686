using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class ChatInputView : MonoBehaviour, IChainListener
{
	public UIInput input;

	public UIInputPlaceholder placeholder;

	private BubbleSignal<IChainRoot> _bubble;

	[Inject]
	internal ChatInputController Controller { private get; set; }

	public void Listen(object message)
	{
		if (message is ContentKey)
		{
			Controller.HandleChatEvent((ContentKey)message);
		}
	}

	public void Bubble(ContentKey key)
	{
		if (_bubble == null)
		{
			_bubble = new BubbleSignal<IChainRoot>(transform);
		}
		_bubble.Dispatch(key);
	}

	private void Update()
	{
		if (Controller != null)
		{
			Controller.UpdateInputFocus();
		}
	}

	private void OnSelect(bool selected)
	{
		if (selected)
		{
			Controller.BeginChatInput();
		}
		else
		{
			Controller.EndChatInput();
		}
	}

	private void OnSubmit()
	{
		Controller.SubmitChatText();
	}
}
