internal sealed class ComponentViewData
{
	internal enum ItemStatus
	{
		None,
		Accept,
		Decline,
		InviteToPlatoon
	}

	public Friend friend;

	public string name;

	public FeatureToggle avatarInfo;

	public string clanName;

	public string statusText;

	public int statusIndex;

	public ItemStatus primaryAction;

	public ItemStatus secondaryAction;
}
