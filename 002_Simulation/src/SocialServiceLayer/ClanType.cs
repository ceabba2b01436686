/*
 * Clan access kinds. Open is 0, so it is the default-initialized value.
 */
namespace SocialServiceLayer
{
	public enum ClanType
	{
		Open,
		Closed
	}
}
