/*
 * The Start and Update bodies are empty, so the component adds no behaviour.
 */
using UnityEngine;

internal sealed class UIDisplayPopupDiag : MonoBehaviour
{
	private void Start()
    {
    }

    private void Update()
    {
    }
}
