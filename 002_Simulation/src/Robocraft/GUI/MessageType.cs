/*
 * Kinds of message a GUI component can send or receive, numbered implicitly from RefreshData (0)
 * to Clicked (21), so the order of members sets each value.
 */
namespace Robocraft.GUI
{
	public enum MessageType
	{
		RefreshData,
		NextListPage,
		PreviousListPage,
		ButtonClicked,
		TextEntrySubmitted,
		ButtonWithinListClicked,
		Disable,
		Enable,
		Show,
		Hide,
		TextEntryChanged,
		OnFocus,
		OnUnfocus,
		SetData,
		PopUpListChanged,
		SetScroll,
		UpdateView,
		SetFocus,
		SetUnfocus,
		MouseEnter,
		MouseLeave,
		Clicked
	}
}
