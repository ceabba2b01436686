/*
 * Tracks visibility through Unity's OnBecameVisible and OnBecameInvisible callbacks; others can
 * read isVisible but not set it.
 */
using UnityEngine;

internal sealed class ActivateWheelGraphicsOnVisible : MonoBehaviour
{
    private bool _isVisible;

    public bool isVisible
    {
        get { return _isVisible; }
        private set { _isVisible = value; }
    }

    private void OnBecameVisible()
    {
        isVisible = true;
    }

    private void OnBecameInvisible()
    {
        isVisible = false;
    }
}
