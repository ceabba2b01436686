using UnityEngine;

internal sealed class OffsetTarget
{
    public Transform transform;
    public UISprite sprite;
    public Vector3 initialPosition;

    public OffsetTarget(Transform transform, UISprite sprite, Vector3 initialPosition)
    {
        this.transform = transform;
        this.sprite = sprite;
        this.initialPosition = initialPosition;
    }
}
