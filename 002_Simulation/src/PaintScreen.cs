internal sealed class PaintScreen : IGuiScreenView
{
	private bool _active;

	public GuiScreens GetScreenType()
	{
		return GuiScreens.PaintColorSelector;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.SameAsPrevious;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.BuildShortCuts;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Default;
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
