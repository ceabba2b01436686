/*
 * The two kinds of social notification box, Clan and Friend.
 */
namespace Mothership.GUI.Social
{
	public enum NotificationsBoxType
	{
		Clan,
		Friend
	}
}
