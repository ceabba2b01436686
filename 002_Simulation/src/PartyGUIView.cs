using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class PartyGUIView : MonoBehaviour, IChainRoot, IInjectionListener
{
	[Inject]
	internal PartyService Party { private get; set; }

	[Inject]
	internal PartyInviteService Invites { private get; set; }

	public void OnDependenciesInjected()
	{
		Invites.AddView(this);
	}

	public void Listen(object message)
	{
		Party.HandleMessage(message, this);
		Invites.HandleMessage(message, this);
	}

	public void Broadcast(object message)
	{
		new SignalChain(transform).DeepBroadcast(message);
	}
}
