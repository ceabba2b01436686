using UnityEngine;

internal interface IForwardTransformComponent
{
    Transform GetForwardTransform();
}
