using UnityEngine;

internal interface EngineComponent2
{
    GameObject GetPrefab();
    GameObject GetAlternatePrefab();
    string GetSoundEvent();
}
