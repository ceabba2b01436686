internal sealed partial class LeagueRewardsScreen
{
	public enum TransitionKind
	{
		NoChange,
		Promotion,
		Demotion
	}
}
