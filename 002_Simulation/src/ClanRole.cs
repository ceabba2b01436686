public enum ClanRole
{
	Member,
	Officer,
	Leader
}
