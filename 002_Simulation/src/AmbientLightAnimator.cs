/*
 * Writes ambientIntensity to RenderSettings every frame, so animating the field drives scene
 * ambient light.
 */
using UnityEngine;

public class AmbientLightAnimator : MonoBehaviour
{
    public float ambientIntensity = 1.0f;

    void Update()
    {
        RenderSettings.ambientIntensity = ambientIntensity;
    }
}
