/// <summary>
/// Builds a box for a wheel collider, measured relative to the cube that owns it. The box is a thin
/// slab 0.75 of one hundredth of the scale wide on x, and the wheel diameter scaled by 0.95 on y
/// and z. For example, radius 0.5 with unit scale gives y = z = 0.95. The collider must be a
/// WheelCollider, because wheel.radius is read directly.
/// </summary>
internal sealed class ColliderBounds3 : BoundsBase
{
    public ColliderBounds3(UnityEngine.Collider collider)
    {
        UnityEngine.WheelCollider wheel = collider as UnityEngine.WheelCollider;
        UnityEngine.Transform colliderTransform = (collider as UnityEngine.Component).GetComponent<UnityEngine.Transform>();
        UnityEngine.Transform cubeTransform = ObjectUtilities.FindParentCubeTransform(colliderTransform);
        UnityEngine.Vector3 extents = UnityEngine.Vector3.zero;
        extents.x = 0.01f * colliderTransform.lossyScale.x * 0.75f;
        extents.y = 2f * wheel.radius * colliderTransform.lossyScale.y * 0.95f;
        extents.z = 2f * wheel.radius * colliderTransform.lossyScale.z * 0.95f;
        // Rotating the half-size vector can turn some components negative. The absolute values
        // taken next keep every axis a non-negative size.
        extents = colliderTransform.rotation * extents;
        for (int axis = 0; axis < 3; ++axis)
        {
            extents[axis] = UnityEngine.Mathf.Abs(extents[axis]);
        }

        SetExtents(extents);
        // The offset is the collider's position relative to the cube, plus the wheel's local
        // center rotated into world space.
        SetCenterOffset(colliderTransform.position - cubeTransform.position + colliderTransform.rotation * wheel.center);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public UnityEngine.Vector3 Extents()
    {
        return extents;
    }

    private void SetExtents(UnityEngine.Vector3 value)
    {
        extents = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public UnityEngine.Vector3 CenterOffset()
    {
        return centerOffset;
    }

    private void SetCenterOffset(UnityEngine.Vector3 value)
    {
        centerOffset = value;
    }

    private UnityEngine.Vector3 extents;

    private UnityEngine.Vector3 centerOffset;
}
