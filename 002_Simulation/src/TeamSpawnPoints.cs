using Svelto.IoC;
using UnityEngine;

internal sealed class TeamSpawnPoints : MonoBehaviour, CubeDataComponent, IInjectionListener
{
	public int teamId;

	[Inject]
	internal ISpawnPointProvider SpawnPoints { private get; set; }

	public int GetTeamId()
	{
		return teamId;
	}

	public SpawningPoint[] GetSpawnPoints()
	{
		return GetComponentsInChildren<SpawningPoint>(true);
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		if (SpawnPoints != null)
			SpawnPoints.AddSpawnPoints(teamId, GetSpawnPoints());
	}
}
