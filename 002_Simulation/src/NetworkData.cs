using UnityEngine;

internal interface NetworkData
{
    Vector3 __n3280713ae299778680c5a334();
    Vector3 GetEndPosition();
}
