/*
 * Clicking sends the configured cubeCategory through a SignalChain rooted at listenerParent, so
 * listeners in that hierarchy receive it.
 */
using UnityEngine;

sealed class ForgeCategorySelectButton : MonoBehaviour
{
  public CubeCategory cubeCategory = CubeCategory.Chassis;

  public Transform listenerParent;

  public void OnClick()
  {
    new Svelto.SignalChain.SignalChain(listenerParent)  // some view to feed back the controller
    .Broadcast(cubeCategory);  // start by broadcasting from it
  }
}
