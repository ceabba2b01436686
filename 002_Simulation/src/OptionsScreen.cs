internal sealed class OptionsScreen : SimpleScreenView
{
	public OptionsScreen() : base(GuiScreens.DebugScreen, TopBarStyle.OffScreen, ShortCutMode.OnlyEsc)
	{
	}
}
