using System;
using System.Collections.Generic;
using Svelto.ES.Legacy;

internal sealed class EditModeService : IComponent, IEditingInputHandler, IEditingHandler
{
    internal enum PlacementMode
    {
        Build,
        Paint
    }

    internal enum PaintStateValue
    {
        PaintFill,
        Pick
    }

    PlacementMode _currentMode = PlacementMode.Build;
    Action<PlacementMode> _onModeChanged = delegate { };
    readonly HashSet<PlacementMode> _disabledModes = new HashSet<PlacementMode>();
    readonly HashSet<PaintStateValue> _activeStates = new HashSet<PaintStateValue>();
    readonly HashSet<PaintStateValue> _lockedStates = new HashSet<PaintStateValue>();

    public void AddModeChangedListener(Action<PlacementMode> listener)
    {
        _onModeChanged += listener;
    }

    public void RemoveModeChangedListener(Action<PlacementMode> listener)
    {
        _onModeChanged -= listener;
    }

    public PlacementMode GetCurrentMode()
    {
        return _currentMode;
    }

    public void EnableToolMode(PlacementMode mode)
    {
        _disabledModes.Remove(mode);
    }

    public void DisableToolMode(PlacementMode mode)
    {
        _disabledModes.Add(mode);
    }

    public void LockPaintState(PaintStateValue state)
    {
        _lockedStates.Add(state);
        _activeStates.Remove(state);
    }

    public void UnlockPaintState(PaintStateValue state)
    {
        _lockedStates.Remove(state);
    }

    public void EnterState(PaintStateValue state)
    {
        if (!_lockedStates.Contains(state))
            _activeStates.Add(state);
    }

    public void ExitState(PaintStateValue state)
    {
        _activeStates.Remove(state);
    }

    public void HandleEditingInput(EditingInputState input)
    {
        if (input[EditingInputAxis.CUBE_MANIPULATOR] > 0f)
            RequestMode(PlacementMode.Build);
        else if (input[EditingInputAxis.PAINT_APPLICATOR] > 0f)
            RequestMode(PlacementMode.Paint);
    }

    void RequestMode(PlacementMode mode)
    {
        if (_disabledModes.Contains(mode))
            return;

        ChangeToolModeForTutorial(mode);
    }

    public void ChangeToolModeForTutorial(PlacementMode mode)
    {
        if (_currentMode == mode)
            return;

        _currentMode = mode;
        _activeStates.Clear();
        _onModeChanged(mode);
    }
}
