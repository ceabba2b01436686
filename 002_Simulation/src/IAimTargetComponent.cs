using UnityEngine;

internal interface IAimTargetComponent
{
    void __n832ce73e4b1435b1991c580d(bool hasTarget);
    void SetTargetPoint(Vector3 targetPoint);
}
