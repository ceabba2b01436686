internal interface GameData
{
    int GetTeamId();
    SpawningPoint[] GetSpawnPoints();
}
