/*
 * Supplies two GameObjects and three display strings: a name, secondary text and footer text.
 */
using UnityEngine;

internal interface AnimationComponent2
{
    GameObject GetFirstObject();

    GameObject GetSecondObject();

    string GetName();

    string GetEnemyHasHitPlayerAudioEvent();

    string GetFooterText();

    GameObject __n31df4a3b487494439f19a15e() { return GetFirstObject(); }
    GameObject __n094b9b1a56a1447f1e5703db() { return GetSecondObject(); }
    string __n11fa7d98509a3c647575a198() { return GetName(); }
    string __nfed1799f890e5794ce662ef1() { return GetEnemyHasHitPlayerAudioEvent(); }
    string __n1fb38c31b7110ae87f858437() { return GetFooterText(); }
    GameObject GetAlternatePrefab() { return GetFirstObject(); }
    GameObject GetPrefab() { return GetSecondObject(); }
    string GetSoundEvent() { return GetName(); }
    string GetCriticalSoundEvent() { return GetEnemyHasHitPlayerAudioEvent(); }
    string GetNormalSoundEvent() { return GetFooterText(); }
    GameObject GetFirstPerson() { return GetFirstObject(); }
    GameObject GetThirdPerson() { return GetSecondObject(); }
    string GetHitAudio() { return GetName(); }
    string GetCompleteClipAudio() { return GetEnemyHasHitPlayerAudioEvent(); }
    string GetDefaultHitAudio() { return GetFooterText(); }
}
