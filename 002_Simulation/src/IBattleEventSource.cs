internal interface IBattleEventSource
{
}
