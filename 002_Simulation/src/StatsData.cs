internal sealed class StatsData
{
}
