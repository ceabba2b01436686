using UnityEngine;

internal interface AudioComponent2
{
    GameObject GetImpactShieldPrefab();
    GameObject GetImpactShieldPrefabEnemy();
    string GetImpactShieldAudioEvent();
    string GetImpactShieldAudioEventHitMe();

    GameObject GetPrefab() { return GetImpactShieldPrefab(); }
    GameObject GetFirstPerson() { return GetImpactShieldPrefab(); }
    GameObject __n31df4a3b487494439f19a15e() { return GetImpactShieldPrefab(); }
    GameObject GetAlternatePrefab() { return GetImpactShieldPrefabEnemy(); }
    GameObject GetThirdPerson() { return GetImpactShieldPrefabEnemy(); }
    GameObject __n094b9b1a56a1447f1e5703db() { return GetImpactShieldPrefabEnemy(); }
    string GetSoundEvent() { return GetImpactShieldAudioEvent(); }
    string GetHitAudio() { return GetImpactShieldAudioEvent(); }
    string __n11fa7d98509a3c647575a198() { return GetImpactShieldAudioEvent(); }
    string GetCriticalSoundEvent() { return GetImpactShieldAudioEventHitMe(); }
    string GetCompleteClipAudio() { return GetImpactShieldAudioEventHitMe(); }
    string __nfed1799f890e5794ce662ef1() { return GetImpactShieldAudioEventHitMe(); }
}
