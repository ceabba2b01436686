using UnityEngine;

internal abstract class BoundsBase
{
    public virtual Vector3 GetSize()
    {
        ColliderBounds2 box = this as ColliderBounds2;
        if (box != null)
            return box.Extents;
        ColliderBounds3 wheel = this as ColliderBounds3;
        if (wheel != null)
            return wheel.Extents();
        return Vector3.zero;
    }

    public virtual Vector3 __n9449f4cf6b1ada7b6941b5ff()
    {
        ColliderBounds2 box = this as ColliderBounds2;
        if (box != null)
            return box.Offset;
        ColliderBounds3 wheel = this as ColliderBounds3;
        if (wheel != null)
            return wheel.CenterOffset();
        return Vector3.zero;
    }
}
