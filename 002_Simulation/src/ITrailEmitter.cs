/*
 * Contract for a trail effect: its object and TrailRenderer, its width and time, an active flag
 * and a frameCount.
 */
using UnityEngine;

interface ITrailEmitter
{
    GameObject GetEffectObject();
    TrailRenderer GetTrailRenderer();
    float GetTrailWidth();
    void SetTrailWidth(float p0);
    float GetTrailTime();
    bool IsTrailActive();
    void SetTrailActive(bool p0);
    int frameCount { get; set; }
}
