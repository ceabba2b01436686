using UnityEngine;

internal interface ViewComponent
{
    bool enableEffectsScripts { get; set; }

    GameObject cameraStunSoundObject { get; }
}
