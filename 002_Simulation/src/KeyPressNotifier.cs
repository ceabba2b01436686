/*
 * Each ProcessMouseInput call gathers every KeyCode that went down this frame into one dictionary.
 * It then passes that dictionary to all KeyStateObserver handlers registered through AddComponent.
 * Handlers of any other type are ignored by AddComponent and RemoveComponent. The same dictionary
 * is cleared and refilled on each call, so observers that keep it will see its contents change.
 */
using System;
using System.Collections.Generic;
using Svelto.ES.Legacy;
using UnityEngine;

sealed class KeyPressNotifier : IComponent, IInputHandler2
{
    Array keyCodes;
    Dictionary<KeyCode, bool> updatedInput = new Dictionary<KeyCode, bool>();
    event Action<Dictionary<KeyCode, bool>> inputUpdate;

    public KeyPressNotifier()
    {
        // A no-op subscriber lets inputUpdate be invoked without a null check.
        inputUpdate = delegate (Dictionary<KeyCode, bool> aInputUpdate) { };

        // The KeyCode values are read once here rather than on every call.
        keyCodes = Enum.GetValues(typeof(KeyCode));
    }

    public void AddComponent(IEditingHandler aHandler)
    {
        if (aHandler is KeyStateObserver)
        {
            inputUpdate += (aHandler as KeyStateObserver).OnKeysPressed;
        }
    }

    public void RemoveComponent(IEditingHandler aHandler)
    {
        if (aHandler is KeyStateObserver)
        {
            inputUpdate -= (aHandler as KeyStateObserver).OnKeysPressed;
        }
    }

    public void ProcessMouseInput()
    {
        updatedInput.Clear();

        // anyKeyDown skips the scan on frames without a new press; the emptied dictionary is still
        // sent to observers.
        if (Input.anyKeyDown)
        {
            for (int i = 0; i < keyCodes.Length; i++)
            {
                KeyCode keyCode = (KeyCode)keyCodes.GetValue(i);

                if (Input.GetKeyDown(keyCode))
                {                        
                    updatedInput[keyCode] = true;
                }
            }
        }

        inputUpdate(updatedInput);
    }
}
