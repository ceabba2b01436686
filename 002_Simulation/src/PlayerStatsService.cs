internal sealed class PlayerStatsService
{
}
