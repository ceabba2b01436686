internal sealed class MatchStatsCollector
{
}
