using UnityEngine;

internal interface InventoryComponent2
{
    GameObject GetImpactSelfPrefab();
    string GetImpactSelfAudioEvent();
}
