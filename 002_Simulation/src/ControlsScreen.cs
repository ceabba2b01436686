using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class ControlsScreen : MonoBehaviour, IInjectionListener
{
    public GameObject pressAnyKeyDialog;

    [Inject]
    internal ControlsScreenPresenter presenter { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        presenter.Screen = this;
    }

    Action<int, int, InputAssignmentButton.InputDevice> _onRebindRequested;
    Action<int, int, InputAssignmentButton.InputDevice, string> _onAssignRequested;
    Dictionary<int, PlayerSlotData> _mappings;
    FasterList<string> _mouseAxisNames;
    FasterList<string> _joystickAxisNames;
    FasterList<string> _mouseButtonNames;
    FasterList<string> _joystickButtonNames;

    public void Show(Action<int, int, InputAssignmentButton.InputDevice> onRebindRequested, Action<int, int, InputAssignmentButton.InputDevice, string> onAssignRequested)
    {
        _onRebindRequested = onRebindRequested;
        _onAssignRequested = onAssignRequested;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        SetPressAnyKeyDialogActive(false);
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return gameObject.activeSelf;
    }

    public void Populate(Dictionary<int, PlayerSlotData> mappings, FasterList<string> mouseAxisNames, FasterList<string> joystickAxisNames, FasterList<string> mouseButtonNames, FasterList<string> joystickButtonNames)
    {
        _mappings = mappings;
        _mouseAxisNames = mouseAxisNames;
        _joystickAxisNames = joystickAxisNames;
        _mouseButtonNames = mouseButtonNames;
        _joystickButtonNames = joystickButtonNames;
    }

    public void SetPressAnyKeyDialogActive(bool active)
    {
        if (pressAnyKeyDialog != null)
        {
            pressAnyKeyDialog.SetActive(active);
        }
    }
}
