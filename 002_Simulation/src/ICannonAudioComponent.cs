using UnityEngine;

internal interface ICannonAudioComponent
{
    string GetOpenAudioEvent();
    string GetClosedAudioEvent();
    GameObject GetAudioGameObject();
}
