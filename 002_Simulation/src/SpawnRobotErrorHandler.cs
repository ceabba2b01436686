/*
 * Handler for the single-player SpawnRobotError event. On receipt it broadcasts an empty string,
 * so none of the event's data reaches listeners.
 */
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using SinglePlayerServiceLayer.Photon;

internal sealed class SpawnRobotErrorHandler: SinglePlayerEventHandler<string>, IEventListener, IEventHandler3<string>, ayh
{
	public SpawnRobotErrorHandler()
	{
	}

	[SpecialName]
	public override SinglePlayerEventCode GetEventCode()
	{
		return SinglePlayerEventCode.SpawnRobotError;
	}

	protected override void OnEventReceived(EventData eventData)
	{
		string text = string.Empty;
		this.Broadcast(text);
	}
}
