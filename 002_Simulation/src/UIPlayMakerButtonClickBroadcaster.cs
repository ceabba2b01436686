/*
 * When clicked, dispatches itself through a bubble signal typed to IChainRoot, starting from this
 * object's transform.
 */
#region

using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

#endregion

public sealed class UIPlayMakerButtonClickBroadcaster : MonoBehaviour
{
    public string eventName;

    private BubbleSignal<IChainRoot> _bubbleSignal;

    private void Start()
    {
        _bubbleSignal = new BubbleSignal<IChainRoot>(transform);
    }

    public void OnClick()
    {
        // The component itself is the payload, which gives the receiver its public eventName
        // field.
        _bubbleSignal.Dispatch(this);
    }
}
