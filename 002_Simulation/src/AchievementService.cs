internal sealed class AchievementService
{
}
