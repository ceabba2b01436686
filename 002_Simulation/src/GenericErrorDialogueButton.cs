/*
 * Forwards NGUI click messages to an assigned callback, but only while the button is enabled.
 */
using System;
using UnityEngine;

internal sealed class GenericErrorDialogueButton : MonoBehaviour
{
    public Action onClicked { private get; set; }
    
    public bool isEnabled { private get; set; }

    void Awake()
    {
        isEnabled = true;
    }

    void OnClick()
    {
        // Clicks that arrive before a callback is assigned do nothing.
        if (isEnabled && onClicked != null)
            onClicked();
    }
}
