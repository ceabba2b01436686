using UnityEngine;

internal interface Engine
{
    Byte3 GetGridPosition();
    Vector3 GetPosition();
}
