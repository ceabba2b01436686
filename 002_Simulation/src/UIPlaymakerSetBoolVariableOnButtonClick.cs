/*
 * Sets a named boolean variable through an injected state-machine registry when the button is
 * clicked.
 */
#region

using Svelto.IoC;
using UnityEngine;

#endregion

public class UIPlaymakerSetBoolVariableOnButtonClick : MonoBehaviour
{
    /// <summary>
    /// This registry is filled by Svelto injection and must be set before the first click, or
    /// OnClick dereferences null.
    /// </summary>
    [Inject]
    internal IFsmRegistry playMakerStateMachineBridge { private get; set; }

    public string variableName;

    public bool value;

    public void OnClick()
    {
        playMakerStateMachineBridge.setBoolVariableValue(variableName, value);
    }
}
