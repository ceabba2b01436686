using UnityEngine;

internal interface cgj
{
    int frameCount { get; set; }

    TrailRenderer GetTrailRenderer();
    Transform GetBeamTransform();
    Material GetMaterial();
    GameObject __nd1a4cc2fd28bf9b20c5a0911();
    GameObject __n2b19a132e05c0867a4e845dd();
    Vector3 GetInitialScale();
    float GetRotationSpeed();
    float GetWidthGrowthRate();
    float GetDistortionScale();
    bool GetFadeEnabled();
    void SetFadeEnabled(bool value);
    float GetFadeDelay();
    float GetFadeProgress();
    void SetFadeProgress(float value);
    float GetFadeSpeed();
    float GetBaseTrailTime();
    float GetTrailTimeMultiplier();
}
