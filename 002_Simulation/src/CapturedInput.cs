using System;
using Rewired;
using UnityEngine;

internal sealed class CapturedInput
{
    private const int MouseButtonCount = 7;

    private readonly ControllerType _controllerType;

    private ControllerPollingInfo _pollingInfo;

    private ModifierKeyFlags _modifierKeys;

    private bool _hasCaptured;

    public CapturedInput(ControllerType controllerType)
    {
        _controllerType = controllerType;
    }

    public bool HasCaptured()
    {
        if (!_hasCaptured)
        {
            if (_controllerType == ControllerType.Mouse)
            {
                PollMouse();
            }
            else if (_controllerType == ControllerType.Keyboard)
            {
                PollKeyboard();
            }
        }
        return _hasCaptured;
    }

    public ControllerPollingInfo GetPollingInfo()
    {
        return _pollingInfo;
    }

    public ModifierKeyFlags GetModifierKeys()
    {
        return _modifierKeys;
    }

    private void PollMouse()
    {
        for (int button = 0; button < MouseButtonCount; button++)
        {
            if (Input.GetMouseButtonDown(button))
            {
                Capture(new ControllerPollingInfo(true, 0, 0, ControllerType.Mouse, ControllerElementType.Button, button, Pole.Positive, KeyCode.None));
                return;
            }
        }
    }

    private void PollKeyboard()
    {
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
        {
            if (key == KeyCode.None || key >= KeyCode.Mouse0 || IsModifier(key))
            {
                continue;
            }
            if (Input.GetKeyDown(key))
            {
                _modifierKeys = ReadModifierKeys();
                Capture(new ControllerPollingInfo(true, 0, 0, ControllerType.Keyboard, ControllerElementType.Button, (int)key, Pole.Positive, key));
                return;
            }
        }
    }

    private void Capture(ControllerPollingInfo pollingInfo)
    {
        _pollingInfo = pollingInfo;
        _hasCaptured = true;
    }

    private static bool IsModifier(KeyCode key)
    {
        return key >= KeyCode.RightShift && key <= KeyCode.LeftAlt;
    }

    private static ModifierKeyFlags ReadModifierKeys()
    {
        ModifierKeyFlags flags = ModifierKeyFlags.None;
        if (Input.GetKey(KeyCode.LeftControl)) flags |= ModifierKeyFlags.LeftControl;
        if (Input.GetKey(KeyCode.RightControl)) flags |= ModifierKeyFlags.RightControl;
        if (Input.GetKey(KeyCode.LeftAlt)) flags |= ModifierKeyFlags.LeftAlt;
        if (Input.GetKey(KeyCode.RightAlt)) flags |= ModifierKeyFlags.RightAlt;
        if (Input.GetKey(KeyCode.LeftShift)) flags |= ModifierKeyFlags.LeftShift;
        if (Input.GetKey(KeyCode.RightShift)) flags |= ModifierKeyFlags.RightShift;
        return flags;
    }
}
