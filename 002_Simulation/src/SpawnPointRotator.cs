using System.Collections.Generic;

internal sealed class SpawnPointRotator : ISpawnPointProvider
{
	private Dictionary<int, SpawningPoint[]> spawnPointsByTeam = new Dictionary<int, SpawningPoint[]>();
	private int nextIndex = 1;

	public SpawnPointRotator()
	{
	}

	public void AddSpawnPoints(int teamId, SpawningPoint[] spawnPoints)
	{
		this.spawnPointsByTeam.Add(teamId, spawnPoints);
	}

	public SpawningPoint GetNextSpawnPoint(int teamId)
	{
		SpawningPoint result = this.spawnPointsByTeam[teamId][this.nextIndex];
		this.nextIndex = (this.nextIndex + 1) % this.spawnPointsByTeam[teamId].Length;
		return result;
	}
}
