/*
 * Kinds of GUI component, numbered implicitly from List (0) to PopUpList (6).
 */
namespace Robocraft.GUI
{
	public enum GUIComponentType
	{
		List,
		TextEntry,
		TextLabel,
		Image,
		ExpandeableList,
		Button,
		PopUpList
	}
}
