internal interface AchievementData
{
}
