/*
 * Turns a button click into a ForgeActionHolder carrying the action configured in the inspector
 * and bubbles it up from this transform to a chain listener.
 */
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.Forge
{
    internal sealed class ForgeDoActionButton : MonoBehaviour
    {
        private BubbleSignal<IChainRoot> _bubbleSignal;

        public ForgeActionType actionType;

        private void Start()
        {
            // Built in Start, so a click before Start has run would find the signal unset.
            _bubbleSignal = new BubbleSignal<IChainRoot>(transform);
        }

        public void OnClick()
        {
            ForgeActionHolder message = new ForgeActionHolder();
            message.ForgeAction = actionType;
            _bubbleSignal.Dispatch(message);
        }
    }
}
