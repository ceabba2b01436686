internal sealed class StatsScreen : SimpleScreenView
{
	public StatsScreen() : base(GuiScreens.BattleExperienceScreen, TopBarStyle.Default, ShortCutMode.OnlyEsc)
	{
	}
}
