using UnityEngine;

internal interface IDeathBloodEffectComponent
{
    GameObject GetBloodEffectPrefab();
    GameObject __n094b9b1a56a1447f1e5703db();
}
