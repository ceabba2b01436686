internal interface ISpawnPointProvider
{
    SpawningPoint GetNextSpawnPoint(int teamId);
}
