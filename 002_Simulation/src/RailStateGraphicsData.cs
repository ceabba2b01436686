using UnityEngine;

internal sealed class RailStateGraphicsData : MonoBehaviour, IRailStateGraphics
{
    public GameObject localMarkerPrefab;
    public GameObject allyMarkerPrefab;
    public GameObject enemyMarkerPrefab;
    public float fadeDistance = 100f;

    public GameObject GetLocalMarkerPrefab()
    {
        return localMarkerPrefab;
    }

    public GameObject GetAllyMarkerPrefab()
    {
        return allyMarkerPrefab;
    }

    public GameObject GetEnemyMarkerPrefab()
    {
        return enemyMarkerPrefab;
    }

    public float GetFadeDistance()
    {
        return fadeDistance;
    }
}
