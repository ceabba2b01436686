using UnityEngine;

internal sealed class MarkerView
{
    public Transform Marker;
    public Material Material;
}
