using Simulation;
using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class cgd : MonoBehaviour, IComponent
{
	public GameObject[] pingPrefabs = new GameObject[0];

	public GameObject GetPingPrefabOfType(PingType pingType)
	{
		return pingPrefabs[(int)pingType];
	}
}
