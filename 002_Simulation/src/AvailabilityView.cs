/*
 * Maps game-mode availability states to string-table keys and shows either a localized message or
 * the default view for a given state. SetLabel registers keys up front. Apply then checks the
 * state: if it has a key, the buttons are disabled and the message root is shown with the
 * translated text. Otherwise the buttons are enabled and the default root is shown.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class AvailabilityView
{
    Dictionary<GameModeAvailabilityState, string> _labels;
    GameObject _messageRoot;
    GameObject _defaultRoot;
    UILabel _messageLabel;
    UIButton[] _buttons;

    public AvailabilityView(UIButton[] buttons, GameObject messageRoot, GameObject defaultRoot, UILabel messageLabel)
    {
        _buttons = buttons;
        _messageRoot = messageRoot;
        _defaultRoot = defaultRoot;
        _messageLabel = messageLabel;
        _labels = new Dictionary<GameModeAvailabilityState, string>();
    }

    public void SetLabel(GameModeAvailabilityState state, string stringKey)
    {
        // Dictionary.Add throws ArgumentException if the same state is registered twice.
        _labels.Add(state, stringKey);
    }

    public void Apply(GameModeAvailabilityState state)
    {
        bool hasMessage = _labels.ContainsKey(state);

        SetButtonsEnabled(!hasMessage);
        _messageRoot.SetActive(hasMessage);
        _defaultRoot.SetActive(!hasMessage);

        if (hasMessage)
        {
            _messageLabel.text = StringTableBase<StringTable>.Instance.GetString(_labels[state]);
        }
    }

    void SetButtonsEnabled(bool enabled)
    {
        // A null button array is allowed; in that case only the roots and the label are toggled.
        if (_buttons == null)
        {
            return;
        }

        for (int i = 0; i < _buttons.Length; i++)
        {
            SetButtonEnabled(_buttons[i], enabled);
        }
    }

    void SetButtonEnabled(UIButton button, bool enabled)
    {
        button.isEnabled = enabled;
        button.SetState(enabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled, true);
    }
}
