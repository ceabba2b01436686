using UnityEngine;

internal interface PhysicsComponent
{
    Transform tiltPivot { get; }
}
