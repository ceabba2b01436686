using System;

internal sealed class Lifecycle
{
    public event Action OnStarted = delegate { };

    bool _started;
    float _remaining;

    public void pxe(float remaining)
    {
        _remaining = remaining;
        if (!_started)
        {
            _started = true;
            OnStarted();
        }
    }

    public bool IsActive()
    {
        return _started;
    }

    public void Restart()
    {
        _started = false;
        _remaining = 0f;
    }
}
