using System;

internal sealed class WeaponZoomController
{
    Action<ActivityState, float> _zoomListeners;
    float _zoomFactor = 1f;

    public void AddZoomListener(Action<ActivityState, float> listener)
    {
        _zoomListeners += listener;
    }

    public void RemoveZoomListener(Action<ActivityState, float> listener)
    {
        _zoomListeners -= listener;
    }

    public float GetZoomFactor()
    {
        return _zoomFactor;
    }
}
