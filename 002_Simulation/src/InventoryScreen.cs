internal sealed class InventoryScreen : SimpleScreenView
{
	public InventoryScreen() : base(GuiScreens.CubeDepot, TopBarStyle.Default, ShortCutMode.OnlyGUINoSwitching)
	{
	}
}
