using System;
using UnityEngine;

[Serializable]
internal sealed class ConnectionPoint
{
    public Vector3 offset;
    public Vector3 direction;
}
