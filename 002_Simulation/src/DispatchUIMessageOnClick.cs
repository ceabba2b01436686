/*
 * On an NGUI click, sends message with DeepDispatch over a bubble signal typed on Camera and
 * created in Start.
 */
using Svelto.SignalChain;
using UnityEngine;

sealed class DispatchUIMessageOnClick : MonoBehaviour
{
    public string message;

    BubbleSignal<Camera> _signal;

    void Start()
    {
        _signal = new BubbleSignal<Camera>(transform);
    }

    void OnClick()
    {
        _signal.DeepDispatch(message);
    }
}
