internal interface ISpawnPointProvider
{
    SpawningPoint GetNextSpawnPoint(int teamId);

    SpawningPoint GetSpawnPoint(int teamId) { return GetNextSpawnPoint(teamId); }
    SpawningPoint GetSpawningPoint(int teamId) { return GetNextSpawnPoint(teamId); }
}
