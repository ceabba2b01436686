/*
 * On each click, sends the inspector-set integer through a signal chain started at the listener
 * transform.
 */
#region

using Svelto.SignalChain;
using UnityEngine;

#endregion

internal sealed class UIButtonBroadcasterInt : MonoBehaviour
{
    public Transform listener;

    public int sendValue;

    public void OnClick()
    {
        // A new chain is built on every click, so changing the listener at runtime takes effect on
        // the next click.
        new SignalChain(listener).Send(sendValue);
    }
}
