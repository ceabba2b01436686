/*
 * Keys for the parts of clan season data: labels, avatar, reward and three experience figures.
 */
namespace Mothership
{
	public enum ClanSeasonDataIdentifier
	{
		SeasonLabel,
		ClanNameLabel,
		ClanAvatar,
		RobitsReward,
		PersonalSeasonExperience,
		AverageSeasonExperience,
		TotalSeasonExperience
	}
}
