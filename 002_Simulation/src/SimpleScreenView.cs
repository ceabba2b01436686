internal abstract class SimpleScreenView : IGuiScreenView
{
	private readonly GuiScreens _screenType;
	private readonly TopBarStyle _topBarStyle;
	private readonly ShortCutMode _shortCutMode;
	private bool _active;

	protected SimpleScreenView(GuiScreens screenType, TopBarStyle topBarStyle, ShortCutMode shortCutMode)
	{
		_screenType = screenType;
		_topBarStyle = topBarStyle;
		_shortCutMode = shortCutMode;
	}

	public GuiScreens GetScreenType()
	{
		return _screenType;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return _topBarStyle;
	}

	public ShortCutMode GetShortCutMode()
	{
		return _shortCutMode;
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
