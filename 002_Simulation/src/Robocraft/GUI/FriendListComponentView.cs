namespace Robocraft.GUI
{
	internal sealed class FriendListComponentView : GenericExpandeableListComponentView
	{
	}
}
