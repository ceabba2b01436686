using UnityEngine;

internal interface ICannonAudioComponent
{
    string GetOpenAudioEvent();
    string __n76549a00aef456e6677075f2();
    GameObject GetAudioGameObject();
}
