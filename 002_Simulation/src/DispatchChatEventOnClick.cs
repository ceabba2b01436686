/*
 * On a click from the required NGUI UIButton, sends a ContentKey built from type and text through
 * a bubble signal typed on IChainRoot. The signal is created in Start.
 */
using Svelto.SignalChain;
using UnityEngine;

[RequireComponent(typeof (UIButton))]
class DispatchChatEventOnClick : MonoBehaviour
{
    public ContentKey.ContentKind type;
    public string text;

    BubbleSignal<IChainRoot> _bubble;

    void Start()
    {
        _bubble = new BubbleSignal<IChainRoot>(transform);
    }

    void OnClick()
    {
        _bubble.Dispatch(new ContentKey(type, text));
    }
}
