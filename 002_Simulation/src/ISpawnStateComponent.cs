internal interface ISpawnStateComponent
{
}
