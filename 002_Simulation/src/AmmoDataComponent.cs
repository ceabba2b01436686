using UnityEngine;

internal interface AmmoDataComponent
{
    TrailRenderer trailRenderer { get; }
    int frameCount { get; set; }
    float disableCountdown { get; set; }
}
