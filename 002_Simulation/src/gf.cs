using UnityEngine;

internal interface gf
{
    GameObject GetEffectPrefab();

    string GetAudioEvent();
}
