/*
 * Receives bubbled scroll amounts and moves the scrollbar by each amount multiplied by
 * scrollSpeed.
 */
#region

using Svelto.SignalChain;
using UnityEngine;

#endregion

internal class UIScrollBubbleRoot : MonoBehaviour, IChainListener, IScrollRoot
{
    public UISlider scrollbar;

    public float scrollSpeed = 1;

    public void Listen(object payload)
    {
        if (payload is FloatHolder)
        {
            FloatHolder request = (FloatHolder)payload;

            // The amount is subtracted, so with value 0.1, speed 2 and a scrollbar at 0.5, the
            // result is 0.3.
            scrollbar.value -= request.Value * scrollSpeed;
        }
    }
}
