/*
 * Hands out spawn points per team in round-robin order, using one index shared by all teams.
 */
using System.Collections.Generic;

internal sealed class SpawnPointRotator : ISpawnPointProvider
{
	private Dictionary<int, SpawningPoint[]> spawnPointsByTeam = new Dictionary<int, SpawningPoint[]>();
	private int nextIndex = 0;

	public SpawnPointRotator()
	{
	}

	public void AddSpawnPoints(int teamId, SpawningPoint[] spawnPoints)
	{
		this.spawnPointsByTeam.Add(teamId, spawnPoints);
	}

	public SpawningPoint GetNextSpawnPoint(int teamId)
	{
		SpawningPoint[] points = this.spawnPointsByTeam[teamId];
		// A team with no points divides by zero; with three points, successive calls return
		// indices 0, 1, 2, 0.
		SpawningPoint result = points[this.nextIndex % points.Length];
		this.nextIndex = (this.nextIndex + 1) % points.Length;
		return result;
	}
}
