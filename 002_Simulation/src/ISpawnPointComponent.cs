internal interface ISpawnPointComponent
{
}
