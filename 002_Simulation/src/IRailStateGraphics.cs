using UnityEngine;

internal interface IRailStateGraphics
{
    GameObject GetLocalMarkerPrefab();
    GameObject GetAllyMarkerPrefab();
    GameObject GetEnemyMarkerPrefab();
    float GetFadeDistance();
}
