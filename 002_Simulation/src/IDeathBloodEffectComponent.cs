using UnityEngine;

internal interface IDeathBloodEffectComponent
{
    GameObject GetBloodEffectPrefab();
    GameObject GetEffectPrefab();
}
