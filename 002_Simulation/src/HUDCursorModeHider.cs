/*
 * Keeps its GameObject active only while ShortCutService reports cursor mode, rechecking on every
 * anyKey event.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class HUDCursorModeHider : MonoBehaviour
{
	[Inject]
	internal ShortCutService inputController { private get; set; }

	void Start()
	{
        // The handler keeps running after the object is deactivated, so it can turn the object
        // back on.
        inputController.AddScreenChangedListener(OnScreenChange);
        // Sets the starting state without waiting for a key.
        OnScreenChange();
	}

    void OnScreenChange()
    {
        if(inputController.InCursorMode())
        {
            gameObject.SetActive(true);
        }else
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        inputController.RemoveScreenChangedListener(OnScreenChange);
    }
}
