internal sealed class CreditsScreen : SimpleScreenView
{
	public CreditsScreen() : base(GuiScreens.WelcomeScreen, TopBarStyle.OffScreen, ShortCutMode.OnlyEsc)
	{
	}
}
