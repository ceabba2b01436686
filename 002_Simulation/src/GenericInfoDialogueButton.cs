/*
 * Relays clicks to an assigned callback while enabled, first cancelling any rotation touch that is
 * in progress.
 */
using System;
using Svelto.IoC;
using UnityEngine;

sealed internal class GenericInfoDialogueButton : MonoBehaviour
{
	[Inject]
	internal ShortCutService inputController { private get; set; }

	public Action onClicked { private get; set; }
    
    public bool isEnabled { private get; set; }

    static Action hideInfoDialog;

    void Awake()
    {
        // Starts with a no-op handler, so clicks that arrive before a real handler is assigned are
        // harmless.
        onClicked = () =>{ /*Nothing to do*/ };        
        isEnabled = true;
    }
    
	void OnClick()
	{
        // When disabled, neither the touch cancel nor the callback runs.
        if (isEnabled)
        {
          if (inputController != null) // proper resolving in game lobby view
            inputController.CancelRotationTouch();

            if (onClicked != null)
            {
                onClicked();
            }
        }
	}
}
