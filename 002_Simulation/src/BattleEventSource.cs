internal sealed class BattleEventSource : IBattleEventSource
{
}
