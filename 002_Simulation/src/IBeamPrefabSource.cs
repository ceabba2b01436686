using UnityEngine;

internal interface IBeamPrefabSource
{
    GameObject GetBeamPrefab();
    GameObject GetBeamPrefabEnemy();

    GameObject GetLaserPrefabMe() { return GetBeamPrefab(); }
    GameObject GetLaserPrefab() { return GetBeamPrefabEnemy(); }
}
