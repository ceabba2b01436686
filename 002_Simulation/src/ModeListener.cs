using System;
using System.Runtime.CompilerServices;

internal sealed class ModeListener : IModeListener
{
    Action<MMode> _modeChanged = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddModeListener(Action<MMode> listener)
    {
        _modeChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveModeListener(Action<MMode> listener)
    {
        _modeChanged -= listener;
    }

    public void SetMode(MMode mode)
    {
        _modeChanged(mode);
    }
}
