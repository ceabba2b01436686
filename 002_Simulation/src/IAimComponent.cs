using UnityEngine;

internal interface IAimComponent
{
    bool IsAimBlocked();
    bool IsAimOverridden();
    Vector3 GetTargetPoint();
    Vector3 GetAimDirection();
}
