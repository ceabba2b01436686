internal interface ISpawnPointProvider
{
    SpawningPoint GetNextSpawnPoint(int teamId);

    SpawningPoint GetSpawnPoint(int teamId) { return GetNextSpawnPoint(teamId); }
    SpawningPoint GetSpawningPoint(int teamId) { return GetNextSpawnPoint(teamId); }
    SpawningPoint __n068d01163969cfe75dc8b3fc(int teamId) { return GetNextSpawnPoint(teamId); }
}
