using UnityEngine;

internal interface SoundComponent
{
    GameObject __n094b9b1a56a1447f1e5703db();
    string GetAudioEvent();
}
