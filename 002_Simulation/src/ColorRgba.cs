using UnityEngine;

internal struct ColorRgba
{
    public float Red;

    public float Green;

    public float Blue;

    public float Alpha;

    public void ResetToOne()
    {
        Red = 1f;

        Green = 1f;

        Blue = 1f;

        Alpha = 1f;
    }
}
