/*
 * Records a collider's bounds size, rotated by the collider's rotation with every axis made
 * non-negative, and its position relative to the root cube transform above it, and exposes both
 * read-only.
 */
using UnityEngine;

internal sealed class ColliderBounds2 : BoundsBase
{
    public Vector3 Extents
    {
        get { return _extents; }
    }
    public Vector3 Offset
    {
        get { return _offset; }
    }
    public ColliderBounds2(Collider collider)
    {
        var colliderTransform = collider.GetComponent<Transform>();
        var rootTransform = ObjectUtilities.FindParentCubeTransform(colliderTransform);

        var colliderSize = Vector3.zero;
        colliderSize = colliderTransform.rotation * collider.bounds.size;
        for (int j = 0; j < 3; j++)
        {
            // Rotation can flip signs: a 90° turn about Y maps a size of (2, 1, 4) to (4, 1, -2),
            // and this step turns it into (4, 1, 2).
            colliderSize[j] = Mathf.Abs(colliderSize[j]);
        }
        SetExtents(colliderSize);

        SetOffset(colliderTransform.position - rootTransform.position);
    }

    private void SetExtents(Vector3 extents)
    {
        _extents = extents;
    }

    private void SetOffset(Vector3 offset)
    {
        _offset = offset;
    }

    private Vector3 _extents;
    private Vector3 _offset;

}
