internal sealed class MemberCodePacket
{
	public readonly string id;
	public readonly string level;
	public readonly string playerName;

	public MemberCodePacket(string id, string level, string playerName)
	{
		this.id = id;
		this.level = level;
		this.playerName = playerName;
	}
}
