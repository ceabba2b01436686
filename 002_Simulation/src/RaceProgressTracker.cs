using System;
using System.Runtime.CompilerServices;

internal sealed class RaceProgressTracker : IDamageReceiver
{
    Action<float> _turnChanged = delegate { };
    uint _progress;

    public event Action<float> updatedValue = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void SubscribeTurnChanged(Action<float> listener)
    {
        _turnChanged += listener;
    }

    public void AddScore(uint score)
    {
        _progress += score;
        updatedValue(_progress);
        _turnChanged(_progress);
    }
}
