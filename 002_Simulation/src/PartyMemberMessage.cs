internal sealed class PartyMemberMessage
{
	internal sealed class AvatarInfo
	{
		public readonly bool aslg;

		public readonly int aslh;

		public AvatarInfo(bool useCustomAvatar, int avatarId)
		{
			aslg = useCustomAvatar;
			aslh = avatarId;
		}
	}

	public readonly int nwk;

	public readonly string nwl;

	public readonly LobbyPlayer.PlayerReadyState nwm;

	public readonly bool nwn;

	public readonly AvatarInfo nwo;

	public PartyMemberMessage(int positionIndex, string playerName, LobbyPlayer.PlayerReadyState readyState, bool isLeader, AvatarInfo avatarInfo)
	{
		nwk = positionIndex;
		nwl = playerName;
		nwm = readyState;
		nwn = isLeader;
		nwo = avatarInfo;
	}
}
