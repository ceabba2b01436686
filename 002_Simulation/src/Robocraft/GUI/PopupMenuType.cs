/*
 * Popup menu categories: Clan is 0, Friend is 1 and Party is 2.
 */
namespace Robocraft.GUI
{
	public enum PopupMenuType
	{
		Clan,
		Friend,
		Party
	}
}
