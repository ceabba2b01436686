using UnityEngine;

internal sealed class BoundsHolder
{
    public Bounds Bounds;
}
