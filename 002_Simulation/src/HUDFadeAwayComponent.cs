/*
 * Exposes a fade speed and the alpha of this object's UIPanel, so that other code can fade the
 * panel out.
 */
using Svelto.ES.Legacy;
using UnityEngine;

internal class HUDFadeAwayComponent : MonoBehaviour, IComponent, IFadeAwayComponent
{
    private UIPanel                 _panel;
    [SerializeField]
    private float                   fadeAwaySpeed = 2f;

    void Start()
    {
        _panel = GetComponent<UIPanel>();
    }

    public float GetFadeAwaySpeed()
    {
        return fadeAwaySpeed;
    }

    public float GetCurrentAlpha()
    {
        if (_panel != null)
            return _panel.alpha;
        // Before Start has run, or when there is no UIPanel, reports full opacity.
        return 1;
    }

    public void SetCurrentAlpha(float a)
    {
        // Relies on Start having found a UIPanel.
        _panel.alpha = a;
    }
}
