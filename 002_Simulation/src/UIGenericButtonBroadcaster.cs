/*
 * Sends its configured ButtonType to the listener's signal chain when clicked.
 */
using Svelto.SignalChain;
using UnityEngine;

internal sealed class UIGenericButtonBroadcaster : MonoBehaviour
{
    public Transform listener;

    public ButtonType buttonType;

    private SignalChain _signal;

    /// <summary>
    /// The chain is built once in Start, so a click must not arrive before Start has run.
    /// </summary>
    private void Start()
    {
        _signal = new SignalChain(listener);
    }

    public void OnClick()
    {
        _signal.Send(buttonType);
    }
}
