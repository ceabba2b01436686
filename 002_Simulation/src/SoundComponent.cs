using UnityEngine;

internal interface SoundComponent
{
    GameObject GetEffectPrefab();
    string GetAudioEvent();
}
