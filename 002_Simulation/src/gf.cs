using UnityEngine;

internal interface gf
{
    GameObject __n094b9b1a56a1447f1e5703db();

    string GetAudioEvent();
}
