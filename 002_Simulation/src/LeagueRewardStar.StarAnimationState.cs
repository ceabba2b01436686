internal sealed partial class LeagueRewardStar
{
	internal enum StarAnimationState
	{
		Enter,
		Awarded,
		Lost,
		Exit
	}
}
