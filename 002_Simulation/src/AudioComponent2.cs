using UnityEngine;

internal interface AudioComponent2
{
    GameObject GetImpactShieldPrefab();
    GameObject GetImpactShieldPrefabEnemy();
    string GetImpactShieldAudioEvent();
    string GetImpactShieldAudioEventHitMe();

    GameObject GetPrefab() { return GetImpactShieldPrefab(); }
    GameObject GetFirstPerson() { return GetImpactShieldPrefab(); }
    GameObject GetAlternatePrefab() { return GetImpactShieldPrefabEnemy(); }
    GameObject GetThirdPerson() { return GetImpactShieldPrefabEnemy(); }
    string GetSoundEvent() { return GetImpactShieldAudioEvent(); }
    string GetHitAudio() { return GetImpactShieldAudioEvent(); }
    string GetCriticalSoundEvent() { return GetImpactShieldAudioEventHitMe(); }
    string GetCompleteClipAudio() { return GetImpactShieldAudioEventHitMe(); }
}
