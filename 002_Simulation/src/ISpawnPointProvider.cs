internal interface ISpawnPointProvider
{
    void AddSpawnPoints(int teamId, SpawningPoint[] spawnPoints);

    SpawningPoint GetNextSpawnPoint(int teamId);
}
