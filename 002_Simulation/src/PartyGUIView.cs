using Svelto.SignalChain;
using UnityEngine;

internal sealed class PartyGUIView : MonoBehaviour, IChainRoot
{
	public void Listen(object message)
	{
		new SignalChain(transform).DeepBroadcast(message);
	}
}
