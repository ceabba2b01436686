using UnityEngine;

internal interface AnimationComponent
{
    Vector3 machineCenter { get; }
    Vector3 machineSize { get; }
    Vector3 GetExtents() { return machineSize; }
    Vector3 GetCenter() { return machineCenter; }
}
