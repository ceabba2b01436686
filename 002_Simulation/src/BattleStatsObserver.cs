internal sealed class BattleStatsObserver
{
}
