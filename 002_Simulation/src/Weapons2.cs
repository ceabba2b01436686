using UnityEngine;

internal interface Weapons2
{
    Vector3 LocalPosition { get; }

    Quaternion LocalRotation { get; }
}
