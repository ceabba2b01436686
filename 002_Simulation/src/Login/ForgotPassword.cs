/*
 * On click, sends AudioKeyNames.LookupKey5 as a targeted string dispatch through a signal built in
 * Start, so a click before Start would find the field null.
 */
namespace Login
{
    using Svelto.SignalChain;
    using UnityEngine;

    public class ForgotPassword : MonoBehaviour
    {
        private BubbleSignal<IChainRoot> _signal;

        private void Start()
        {
            this._signal = new BubbleSignal<IChainRoot>(this.transform);
        }

        private void OnClick()
        {
            this._signal.TargetedDispatch<string>(AudioKeyNames.LookupKey5);
        }
    }
}
