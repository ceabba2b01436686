using UnityEngine;
using UnityStandardAssets.ImageEffects;

internal sealed class BlinkEffectView : MonoBehaviour
{
    public Renderer blinkCameraEffectRenderer;

    public GameObject effectObject;

    public VignetteAndChromaticAberration vignetting;

    public float fadeInDuration = 0.2f;

    public float fadeOutDuration = 0.5f;

    public float minIntensity;

    public float maxIntensity = 1f;

    public float vignettingFadeInDuration = 0.2f;

    public float vignettingFadeOutDuration = 0.5f;

    public float minAberration;

    public float maxAberration = 1f;

    public float aberrationFadeInDuration = 0.2f;

    public float aberrationFadeOutDuration = 0.5f;

    [System.NonSerialized]
    public float mainCameraEffectTimer;

    [System.NonSerialized]
    public float vignettingEffectTimer;

    [System.NonSerialized]
    public float aberrationEffectTimer;

    public VignetteAndChromaticAberration GetVignetting()
    {
        return vignetting;
    }

    public GameObject GetEffectObject()
    {
        return effectObject;
    }

    public float GetFadeInDuration()
    {
        return fadeInDuration;
    }

    public float GetFadeOutDuration()
    {
        return fadeOutDuration;
    }

    public float GetMinIntensity()
    {
        return minIntensity;
    }

    public float GetMaxIntensity()
    {
        return maxIntensity;
    }

    public float GetVignettingFadeInDuration()
    {
        return vignettingFadeInDuration;
    }

    public float GetVignettingFadeOutDuration()
    {
        return vignettingFadeOutDuration;
    }

    public float GetMinAberration()
    {
        return minAberration;
    }

    public float GetMaxAberration()
    {
        return maxAberration;
    }

    public float GetAberrationFadeInDuration()
    {
        return aberrationFadeInDuration;
    }

    public float GetAberrationFadeOutDuration()
    {
        return aberrationFadeOutDuration;
    }
}
