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

    public virtual Vector3 GetCenterOffset()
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
