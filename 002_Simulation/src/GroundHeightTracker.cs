/// <summary>
/// Stores the y position of a marker's transform for later reads.
/// </summary>
internal sealed class GroundHeightTracker
{
    private float _height;

    public void CaptureHeight(GroundHeightMarker marker)
    {
        _height = marker.transform.position.y;
    }

    public float GetHeight()
    {
        return _height;
    }
}
