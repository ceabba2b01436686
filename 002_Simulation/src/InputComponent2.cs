using UnityEngine;

internal interface InputComponent2
{
    GameObject GetFirstObject();
    GameObject GetSecondObject();
    string GetName();

    GameObject GetPrefab() { return GetFirstObject(); }
    GameObject GetFirstPerson() { return GetFirstObject(); }
    GameObject GetAlternatePrefab() { return GetSecondObject(); }
    GameObject GetThirdPerson() { return GetSecondObject(); }
    string GetSoundEvent() { return GetName(); }
    string GetHitAudio() { return GetName(); }
    string GetCriticalSoundEvent() { return GetName(); }
    string GetCompleteClipAudio() { return GetName(); }
}
