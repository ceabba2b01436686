using System.Collections.Generic;
using Svelto.ES.Legacy;
using UnityEngine;

internal class KeyStateObserver : IComponent, IEditingHandler
{
    readonly Dictionary<KeyCode, bool> _pressedKeys = new Dictionary<KeyCode, bool>();

    public virtual void OnKeysPressed(Dictionary<KeyCode, bool> keys)
    {
        _pressedKeys.Clear();
        foreach (KeyValuePair<KeyCode, bool> key in keys)
            _pressedKeys[key.Key] = key.Value;
    }
}
