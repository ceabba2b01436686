/*
 * On click, broadcasts the selected cube category, Chassis by default, through a signal chain
 * rooted at listenerParent.
 */
using Svelto.SignalChain;
using UnityEngine;

internal sealed class UICubeCategoryButton : MonoBehaviour
{
    public Transform listenerParent;

    public CubeCategory cubeCategory = CubeCategory.Chassis;

    public void OnClick()
    {
        new SignalChain(listenerParent).Broadcast(cubeCategory);
    }
}
