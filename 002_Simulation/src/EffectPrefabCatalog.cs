using UnityEngine;

internal sealed class EffectPrefabCatalog
{
    public GameObject defaultPrefab;
}
