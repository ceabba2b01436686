using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class SocialGUIView : MonoBehaviour, IChainRoot, IInjectionListener
{
	[Inject]
	internal SocialPanelController Controller { private get; set; }

	[Inject]
	internal SocialEventDispatcher Dispatcher { private get; set; }

	public void OnDependenciesInjected()
	{
		Controller.SetView(this);
		Dispatcher.SetView(this);
	}

	public void Listen(object message)
	{
		Controller.HandleMessage(message);
	}

	public void DeepBroadcast<T>(T message)
	{
		new SignalChain(transform).DeepBroadcast(message);
	}

	private void Update()
	{
		if (Controller != null)
		{
			Controller.ProcessInput();
		}
	}
}
