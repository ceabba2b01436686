using UnityEngine;

internal struct RemoteLocatorData
{
    public int ownerId;
    public Vector3 position;
}
