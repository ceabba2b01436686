internal sealed class BattleSessionObserver
{
}
