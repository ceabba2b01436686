internal sealed class PartyRequestOpenedEvent
{
	public readonly string aaqi;

	public readonly FeatureToggle aaqj;

	public PartyRequestOpenedEvent(string inviterName, FeatureToggle avatarInfo)
	{
		aaqi = inviterName;
		aaqj = avatarInfo;
	}
}
