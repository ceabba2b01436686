using UnityEngine;

internal interface AnimationComponent
{
    Vector3 machineCenter { get; }
    Vector3 machineSize { get; }
}
