using UnityEngine;

internal struct ShieldShape
{
    public Vector3 huk;
    public float hul;

    public ShieldShape(Vector3 center, float radius)
    {
        huk = center;
        hul = radius * radius;
    }
}
