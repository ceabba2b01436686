/*
 * When the window regains focus, relocks and hides the cursor for up to two frames. It does this
 * only while no IPurchaseFlow has been injected or the injected one reports Mode.Lock.
 */
using System.Collections;
using UnityEngine;

// disable warning "Field ... is never assinged to" as I must use the injection
#pragma warning disable 0649

sealed class ForceCursorLock : MonoBehaviour
{
  IPurchaseFlow _cursorMode;

  // You can also inject property :)
  [Svelto.IoC.Inject]
  public IPurchaseFlow cursorMode
  {
    private get { return _cursorMode; }
    set { _cursorMode = value; }
  }

  void OnApplicationFocus(bool a)
  {
    if (a && MustLock())
      StartCoroutine(ForceLock());
  }

  bool MustLock()
  {
    return cursorMode == null || cursorMode.GetMode() == Mode.Lock;
  }

  IEnumerator ForceLock()
  {
    // Runs at most twice, one frame apart. The mode is checked again before each pass, so a switch
    // away from Lock stops it early.
    for (var repeatCount = 2; repeatCount > 0; repeatCount--)
    {
      if (MustLock())
      {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        yield return null;
      }
      else
        break;
    }
  }
}
