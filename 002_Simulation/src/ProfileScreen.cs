internal sealed class ProfileScreen : SimpleScreenView
{
	public ProfileScreen() : base(GuiScreens.Social, TopBarStyle.Default, ShortCutMode.OnlyEsc)
	{
	}
}
