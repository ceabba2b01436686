using UnityEngine;

internal interface IMuzzleTransformComponent
{
    Transform GetTransform();
}
