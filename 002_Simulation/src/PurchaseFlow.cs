using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class PurchaseFlow : IPurchaseFlow
{
    Action<Mode> _modeChanged = delegate { };
    readonly Stack<Mode> _previousModes = new Stack<Mode>();
    Mode _mode = Mode.Free;
    Mode _pausedMode = Mode.undefined;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddModeListener(Action<Mode> listener)
    {
        _modeChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveModeListener(Action<Mode> listener)
    {
        _modeChanged -= listener;
    }

    public Mode GetMode()
    {
        return _mode;
    }

    public void Enter()
    {
        _previousModes.Push(_mode);
        SetMode(Mode.Lock);
    }

    public void Exit()
    {
        if (_previousModes.Count > 0)
            SetMode(_previousModes.Pop());
    }

    public void Pause()
    {
        if (_pausedMode != Mode.undefined)
            return;

        _pausedMode = _mode;
        SetMode(Mode.LockNoKeyInput);
    }

    public void Resume()
    {
        if (_pausedMode == Mode.undefined)
            return;

        Mode mode = _pausedMode;
        _pausedMode = Mode.undefined;
        SetMode(mode);
    }

    public void Reset()
    {
        _previousModes.Clear();
        _pausedMode = Mode.undefined;
        SetMode(Mode.Free);
    }

    void SetMode(Mode mode)
    {
        if (_mode == mode)
            return;

        _mode = mode;
        _modeChanged(mode);
    }
}
