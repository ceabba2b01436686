using UnityEngine;

internal interface IAudioGameObjectComponent
{
    GameObject audioGO { get; }
}
