using UnityEngine;

internal interface WeaponHealth
{
    void StartTrail(bool value);
    TrailRenderer GetTrailRenderer();
    GameObject GetVisualObject();
    float GetTrailTime();
    float GetTrailEndTime();
    void SetTrailEndTime(float value);
    int frameCount { get; set; }
}
