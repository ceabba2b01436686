/*
 * Shows or hides the assigned panel's GameObject in response to ShowAPanel and HideAPanel button
 * signals.
 */
using Svelto.SignalChain;
using UnityEngine;

internal sealed class UIPanelShowListener : MonoBehaviour, IChainListener
{
    public UIPanel panel;

    private void Start()
    {
    }

    public void Listen(object payload)
    {
        if (payload is ButtonType)
        {
            // Both checks are separate ifs, but one value can match only one of them, so at most
            // one branch runs.
            var type = (ButtonType)(int)payload;

            if (type == ButtonType.ShowAPanel)
            {
                // The whole GameObject is toggled, not the panel's alpha, so the children stop
                // updating while hidden.
                panel.gameObject.SetActive(true);
            }
            if (type == ButtonType.HideAPanel)
            {
                panel.gameObject.SetActive(false);
            }
        }
    }
}
