using System.Collections.Generic;
using UnityEngine;

internal interface PrefabSource
{
    GameObject GetPrefab();
    GameObject GetAlternatePrefab();
    GameObject GetMuzzleFlash();
    GameObject GetMuzzleFlashMe();
    Transform[] GetMuzzleTransforms();
    Transform[] GetOffsetPoints();
    Transform[] GetPoints();
    Transform[] __ne64e7c929c5e4824d8d8b01a();
    List<Transform> GetBarrels();
    int GetBarrelIndex();
    void SetBarrelIndex(int index);
    int GetCurrentIndex();
    int GetIndex();
}
