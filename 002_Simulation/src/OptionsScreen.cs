internal sealed class OptionsScreen : IGuiScreenView
{
	private bool _active;

	public GuiScreens GetScreenType()
	{
		return GuiScreens.DebugScreen;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyEsc;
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
