/*
 * Gathers, as shared static strings, the names that identify each part of the clan season reward
 * screen: its root view, confirm button, text labels and clan avatar.
 */
namespace Mothership
{
    public static class ClanSeasonRewardScreenComponentNames
    {
        public static readonly string ROOT_VIEW_NAME = "RootView";

        public static readonly string CONFIRM_BUTTON_NAME = "ConfirmButton";

        public static readonly string CLAN_SEASON_LABEL_NAME = "ClanSeasonLabel";

        public static readonly string CLAN_NAME_LABEL_NAME = "ClanNameLabel";

        public static readonly string CLAN_AVATAR_NAME = "ClanAvatar";

        public static readonly string ROBITS_REWARD_LABEL_NAME = "RobitsRewardLabel";

        /// <summary>
        /// The three experience entries hold names like the rest, though their constant names lack
        /// the NAME ending.
        /// </summary>
        public static readonly string PERSONAL_SEASON_EXPERIENCE_LABEL = "PersonalSeasonExperience";

        public static readonly string AVERAGE_SEASON_EXPERIENCE_LABEL = "AverageSeasonExperience";

        public static readonly string TOTAL_SEASON_EXPERIENCE_LABEL = "TotalSeasonExperience";
    }
}
