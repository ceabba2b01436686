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
    float __n4354c4439a1f2e69050ce51d();
    float GetDistortionScale();
    bool __n8f622c012b53d4954b5346d0();
    void SetFadeEnabled(bool value);
    float __nd5ce63456f8545125e0e3846();
    float GetFadeProgress();
    void SetFadeProgress(float value);
    float GetFadeSpeed();
    float GetBaseTrailTime();
    float GetTrailTimeMultiplier();
}
