/*
 * Turns mouse-wheel input on this object into a FloatHolder signal that bubbles toward an
 * IScrollRoot.
 */
#region

using UnityEngine;
using Svelto.SignalChain;

#endregion

internal class UIScrollBubble : MonoBehaviour
{
    private BubbleSignal<IScrollRoot> _bubble;

    private void OnScroll(float value)
    {
        // The signal is created on the first scroll, so no setup method has to run before then.
        if (_bubble == null)
        {
            _bubble = new BubbleSignal<IScrollRoot>(transform);
        }

        _bubble.Dispatch(new FloatHolder(value));
    }
}
