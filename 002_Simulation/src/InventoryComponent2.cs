using UnityEngine;

internal interface InventoryComponent2
{
    GameObject GetImpactSelfPrefab();
    string GetImpactSelfAudioEvent();

    GameObject GetPrefab() { return GetImpactSelfPrefab(); }
    GameObject GetFirstPerson() { return GetImpactSelfPrefab(); }
    GameObject __n31df4a3b487494439f19a15e() { return GetImpactSelfPrefab(); }
    GameObject GetAlternatePrefab() { return GetImpactSelfPrefab(); }
    GameObject GetThirdPerson() { return GetImpactSelfPrefab(); }
    GameObject __n094b9b1a56a1447f1e5703db() { return GetImpactSelfPrefab(); }
    string GetSoundEvent() { return GetImpactSelfAudioEvent(); }
    string GetHitAudio() { return GetImpactSelfAudioEvent(); }
    string __n11fa7d98509a3c647575a198() { return GetImpactSelfAudioEvent(); }
    string GetCriticalSoundEvent() { return GetImpactSelfAudioEvent(); }
    string GetCompleteClipAudio() { return GetImpactSelfAudioEvent(); }
    string __nfed1799f890e5794ce662ef1() { return GetImpactSelfAudioEvent(); }
}
