internal sealed class InventoryScreen : IGuiScreenView
{
	private bool _active;

	public GuiScreens GetScreenType()
	{
		return GuiScreens.CubeDepot;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.Default;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyGUINoSwitching;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Default;
	}

	public bool IsFullScreen()
	{
		return true;
	}

	public ScreenOpenResult Show()
	{
		_active = true;
		return ScreenOpenResult.Success;
	}

	public bool Hide()
	{
		_active = false;
		return true;
	}

	public bool IsActive()
	{
		return _active;
	}
}
