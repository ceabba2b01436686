using UnityEngine;

internal interface IAimTargetComponent
{
    void SetHasTarget(bool hasTarget);
    void SetTargetPoint(Vector3 targetPoint);
}
