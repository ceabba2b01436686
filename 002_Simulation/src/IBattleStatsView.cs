internal interface IBattleStatsView
{
}
