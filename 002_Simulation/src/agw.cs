using UnityEngine;

internal sealed class agw
{
    public Vector3[] Points;
    public bool IsVisible;
}
