/*
 * Handles the update-experience event by reading an int from parameter key 8 and broadcasting it;
 * the value must be a boxed int for this unboxing cast.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SinglePlayerServiceLayer.Photon;

internal sealed class UpdateExperienceHandler : SinglePlayerEventHandler<int>, IEventListener, IEventHandler3<int>, IEventSubscriber3
{
	public override SinglePlayerEventCode GetEventCode()
	{
		return SinglePlayerEventCode.UpdateExperience;
	}

	protected override void OnEventReceived(EventData photonEvent)
	{
		int experience = (int)((Dictionary<byte, object>)photonEvent.Parameters)[(byte) 8];

		Broadcast(experience);
	}
}
