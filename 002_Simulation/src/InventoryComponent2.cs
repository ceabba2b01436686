using UnityEngine;

internal interface InventoryComponent2
{
    GameObject GetImpactSelfPrefab();
    string GetImpactSelfAudioEvent();

    GameObject GetPrefab() { return GetImpactSelfPrefab(); }
    GameObject GetFirstPerson() { return GetImpactSelfPrefab(); }
    GameObject GetAlternatePrefab() { return GetImpactSelfPrefab(); }
    GameObject GetThirdPerson() { return GetImpactSelfPrefab(); }
    string GetSoundEvent() { return GetImpactSelfAudioEvent(); }
    string GetHitAudio() { return GetImpactSelfAudioEvent(); }
    string GetCriticalSoundEvent() { return GetImpactSelfAudioEvent(); }
    string GetCompleteClipAudio() { return GetImpactSelfAudioEvent(); }
}
