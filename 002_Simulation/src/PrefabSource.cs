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
    Transform[] GetWeaponTransforms();
    List<Transform> GetBarrels();
    int GetBarrelIndex();
    void SetBarrelIndex(int index);
    int GetCurrentIndex();
    int GetIndex();
}
