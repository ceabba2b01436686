/*
 * Handles the kicked-from-platoon event. It replaces the cached squad roster with a freshly
 * constructed one, then notifies this handler's listeners. It then publishes a clone of that
 * roster, rather than the cached instance, on the global event hub.
 */
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;
using UnityEngine;

internal sealed class KickedFromPlatoonEventHandler : SocialEventBase, IClanEventHandler, IEventListener, IEventHandler2
{
	public KickedFromPlatoonEventHandler()
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::SocialServiceLayer.Photon.SocialEventCode GetEventCode()
	{
		return global::SocialServiceLayer.Photon.SocialEventCode.KickedFromPlatoon;
	}

	protected override void OnEventReceived(global::ExitGames.Client.Photon.EventData eventData)
	{
		global::SocialCache.squadRoster = new global::SquadRoster();
		this.InvokeAll();
		global::GlobalEventHub.Instance().Publish<LoadoutChangedEvent, global::SquadRoster>(((global::SquadRoster)(global::SocialCache.squadRoster.Clone())));
	}
}
