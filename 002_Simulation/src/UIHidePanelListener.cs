/*
 * Hides its own GameObject when a HideAPanel button signal reaches it through the chain.
 */
#region

using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

#endregion

internal sealed class UIHidePanelListener : MonoBehaviour, IChainListener
{
    public void Listen(object payload)
    {
        // The type check lets the component sit on chains that carry other payloads without
        // reacting to them.
        if (payload is ButtonType)
        {
            ButtonType type = (ButtonType)(int)payload;

            if (type == ButtonType.HideAPanel)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
