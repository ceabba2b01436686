/*
 * On each click, sends the inspector-set unsigned integer through a signal chain started at the
 * listener transform.
 */
#region

using Svelto.SignalChain;
using UnityEngine;

#endregion

internal sealed class UIButtonBroadcasterUInt : MonoBehaviour
{
    public Transform listener;

    public uint sendValue;

    public void OnClick()
    {
        // Because sendValue is a uint, receivers that test the payload's type see a uint and not
        // an int.
        new SignalChain(listener).Send(sendValue);
    }
}
