/*
 * Shows a panel until the player dismisses it once, then keeps it hidden on later runs by storing
 * a flag under saveCode in PlayerPrefs.
 */
#region

using Svelto.SignalChain;
using UnityEngine;

#endregion

internal sealed class UIFirstScreenViewWidget : MonoBehaviour, IChainListener
{
    public string saveCode;

    private void Start()
    {
        // Any stored value counts; a key that only exists is enough to hide the widget.
        if (PlayerPrefs.HasKey(saveCode))
        {
            gameObject.SetActive(false);
        }
    }

    public void Listen(object payload)
    {
        if (payload is ButtonType)
        {
            // Payloads that are not a ButtonType are ignored, and so is any button type other than
            // HideAPanel.
            ButtonType type = (ButtonType)(int)payload;

            if (type == ButtonType.HideAPanel)
            {
                gameObject.SetActive(false);
                // Writing the key here is what makes the Start check hide the widget next time.
                PlayerPrefs.SetInt(saveCode, 1);
            }
        }
    }
}
