using UnityEngine;

internal interface NetworkData
{
    Vector3 GetStartPosition();
    Vector3 GetEndPosition();
}
