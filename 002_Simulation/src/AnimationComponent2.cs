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
