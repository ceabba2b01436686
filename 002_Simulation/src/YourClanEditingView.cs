using Svelto.SignalChain;
using UnityEngine;

internal sealed class YourClanEditingView : MonoBehaviour, IChainListener
{
	private YourClanEditingController _controller;

	public void InjectController(YourClanEditingController controller)
	{
		_controller = controller;
	}

	public void Listen(object message)
	{
		if (_controller != null)
		{
			_controller.OnMessage(message);
		}
	}
}
