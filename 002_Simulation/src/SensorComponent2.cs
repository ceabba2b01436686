using UnityEngine;

internal interface SensorComponent2
{
    CubeFace cubeFace { get; }

    GameObject GetPrefab();
    string GetSoundEvent();
    CubeFace __n1bb635cf814f9e86eac02309();
    CubeFace __n47dfb367e93740ae93535188();
    CubeFace __n85af69669200c55d8bf7073f();
}
