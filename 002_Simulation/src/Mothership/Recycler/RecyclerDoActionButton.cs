/*
 * On click, wraps the inspector-set actionType in a RecyclerActionMessage and bubbles it up the
 * transform hierarchy toward an IChainRoot.
 */
using UnityEngine;
using Svelto.SignalChain;


namespace Mothership.Recycler
{
    internal sealed class RecyclerDoActionButton : MonoBehaviour
    {
        public RecyclerActionType actionType;

        BubbleSignal<IChainRoot> _bubbleSignal;

        void Start()
        {
            // The signal is bound to this transform, which is where each dispatch starts climbing.
            _bubbleSignal = new BubbleSignal<IChainRoot>(transform);
        }

        public void OnClick()
        {
            var signal = new RecyclerActionMessage
            {
                actionType = actionType
            };
            
            _bubbleSignal.Dispatch(signal);
        }
    }
}
