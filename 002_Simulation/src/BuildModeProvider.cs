/*
 * Keeps track of whether mirrored placement is on while editing and where the mirror line sits,
 * and notifies listeners of both. World switches reach ChangeMode and editing input reaches
 * HandleEditingInput. Both route through ToggleMirror and MirrorLineMoved, which fire the listener
 * delegates. The remembered mirror flag and offset are static, so they outlive one instance and
 * are replayed when a new instance first enters build mode.
 */
using System;
using System.Runtime.CompilerServices;
using Fabric;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

sealed class BuildModeProvider : IComponent, IInjectionListener, IEditingInputHandler, IEditingHandler
{
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMirrorToggleListener(Action<bool> action)
    {
        _OnIsMirrorModeEnabled += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMirrorToggleListener(Action<bool> action)
    {
        _OnIsMirrorModeEnabled -= action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMirrorLineListener(Action<int, int> action)
    {
        _OnLineMoved += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMirrorLineListener(Action<int, int> action)
    {
        _OnLineMoved -= action;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        worldSwitchService.AddWorldSwitchingListener(ChangeMode);
        // Cleared so that the first switch into build mode after injection replays the static
        // saved state.
        _guiInteractionInitialized = false;
    }

    [Inject]
    public WorldSwitchService worldSwitchService { private get; set; }

    [Inject]
    public CubeWorld cubeWorld { private get; set; }

    public bool IsMirrorEnabled()
    {
        return _is3DMirrorMode;
    }

    void ChangeMode(WorldSwitchMode mode)
    {
        _isInBuildMode = (mode == WorldSwitchMode.BuildMode);
        // Fired on every switch, so listeners see mirroring as off whenever the world is not in
        // build mode.
        _OnIsMirrorModeEnabled(_is3DMirrorMode&&_isInBuildMode);
        if (_isInBuildMode == true && _guiInteractionInitialized == false)
        {
                // A new instance starts with mirroring off, so one toggle brings back the
                // remembered on state.
                if (_was3DMirrorModeEnabled)
                    ToggleMirror(false);
                // The current offset is still zero here, so adding the saved offset restores it,
                // clamped.
                if(_savedOffset !=0)
                    MirrorLineMoved(_savedOffset);
                _guiInteractionInitialized = true;
        }
    }

    public void HandleEditingInput(EditingInputState data)
    {
        if (_isInBuildMode == true && data[EditingInputAxis.MIRROR_MODE] == 1.0f)
        {
            ToggleMirror(false);
        }
        if (_is3DMirrorMode == true)
        {
            if (data[EditingInputAxis.MOVE_MIRROR_LINE] > 0.5f)
            {
                MirrorLineMoved(1);
            }
            else if (data[EditingInputAxis.MOVE_MIRROR_LINE] < -0.5f)
            {
                MirrorLineMoved(-1);
            }
        }
    }

    public void ToggleMirror(bool forceFalse)
    {
        // With forceFalse set and mirroring off, only the remembered flag is cleared. With
        // mirroring on, forceFalse still falls through to a normal toggle.
        if (forceFalse && _is3DMirrorMode == false)
        {
            _was3DMirrorModeEnabled = false;
            return;
        }

        if (_isInBuildMode == true)
        {
            EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
            _is3DMirrorMode = !_is3DMirrorMode;
            _OnIsMirrorModeEnabled(_is3DMirrorMode && _isInBuildMode);
            _was3DMirrorModeEnabled = _is3DMirrorMode;
        }
    }

    void MirrorLineMoved(int delta)
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonHover));
        _currentOffset += delta;
        // Keeps the offset within one step of either grid edge: a grid 10 wide allows -9 to 9.
        _currentOffset = Mathf.Clamp(_currentOffset, -cubeWorld.GetGridSize().x + 1, cubeWorld.GetGridSize().x - 1);

        int directionSign;
        int offSetX;
        GetCurrentDirectionAndMirrorOffset(_currentOffset, out offSetX, out directionSign);
        _OnLineMoved(offSetX, directionSign);
        _savedOffset = _currentOffset;
    }

    public void GetMirrorLine(out int offSetX, out int directionSign)
    {
        GetCurrentDirectionAndMirrorOffset(_currentOffset, out offSetX, out directionSign);
    }

    void GetCurrentDirectionAndMirrorOffset(int offset, out int offSetX, out int directionSign)
    {
        directionSign = 0;
        // Odd offsets lie on a half step and carry their side as ±1, while even offsets give 0.
        // Division truncates toward zero, so 3 gives (1, 1), -3 gives (-1, -1) and 4 gives (2, 0).
        if ((offset & 1) == 1)
        {
            directionSign = (offset > 0 ? 1 : -1);
        }
        offSetX = offset / 2;
    }

    /// <summary>
    /// Empty initial delegates let these fire with no listeners and without null checks.
    /// </summary>
    System.Action<bool> _OnIsMirrorModeEnabled = delegate { };
    System.Action<int, int> _OnLineMoved = delegate { };

    bool _is3DMirrorMode;
    bool _isInBuildMode = true;
    static bool _was3DMirrorModeEnabled;
    bool _guiInteractionInitialized;

    int _currentOffset;
    static int _savedOffset;
}
