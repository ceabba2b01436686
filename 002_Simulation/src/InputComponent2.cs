using UnityEngine;

internal interface InputComponent2
{
    GameObject GetFirstObject();
    GameObject GetSecondObject();
    string GetName();

    GameObject GetPrefab() { return GetFirstObject(); }
    GameObject GetFirstPerson() { return GetFirstObject(); }
    GameObject __n31df4a3b487494439f19a15e() { return GetFirstObject(); }
    GameObject GetAlternatePrefab() { return GetSecondObject(); }
    GameObject GetThirdPerson() { return GetSecondObject(); }
    GameObject __n094b9b1a56a1447f1e5703db() { return GetSecondObject(); }
    string GetSoundEvent() { return GetName(); }
    string GetHitAudio() { return GetName(); }
    string __n11fa7d98509a3c647575a198() { return GetName(); }
    string GetCriticalSoundEvent() { return GetName(); }
    string GetCompleteClipAudio() { return GetName(); }
    string __nfed1799f890e5794ce662ef1() { return GetName(); }
}
