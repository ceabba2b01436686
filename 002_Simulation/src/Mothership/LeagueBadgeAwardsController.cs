namespace Mothership
{
    internal sealed class LeagueBadgeAwardsController
    {
        LeagueRewardBadgeUnlockScreen _unlockScreen;

        internal void SetLeagueRewardBadgeUnlockScreen(LeagueRewardBadgeUnlockScreen unlockScreen)
        {
            _unlockScreen = unlockScreen;
        }
    }
}
