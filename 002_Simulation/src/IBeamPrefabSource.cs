using UnityEngine;

internal interface IBeamPrefabSource
{
    GameObject GetBeamPrefab();
    GameObject GetBeamPrefabEnemy();
}
