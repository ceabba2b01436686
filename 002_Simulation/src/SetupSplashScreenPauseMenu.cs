/*
 * Reacts to ButtonType signals from the chain: Confirm quits the application, Cancel hides
 * pauseMenuObject, and other values are ignored. Enable shows the menu again.
 */
using UnityEngine;
using Svelto.SignalChain;

internal sealed class SetupSplashScreenPauseMenu : MonoBehaviour, IChainListener
{
    public GameObject pauseMenuObject;       
    
    public void Listen(object obj)
    {
        if (obj is ButtonType)
        {
            var _btn = (ButtonType) obj;

            if (_btn == ButtonType.Confirm)
            {
                Application.Quit();
            }

            if (_btn == ButtonType.Cancel)
            {
                pauseMenuObject.SetActive(false);
            }
        }
    }

    public void Enable()
    {
        pauseMenuObject.SetActive(true);
    }
}
