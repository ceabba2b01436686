/*
 * Disables a MeshRenderer after a set number of Tick calls: with 3 ticks the third call hides it,
 * later calls do nothing, and a start of zero or less never hides it.
 */
using UnityEngine;

internal sealed class RendererCountdown
{
    private int _remainingTicks;

    private UnityEngine.MeshRenderer _renderer;

    public RendererCountdown(int ticks, UnityEngine.MeshRenderer renderer)
    {
        _remainingTicks = ticks;
        _renderer = renderer;
    }

    public void Tick()
    {
        if (_remainingTicks <= 0) {
            return;
        }
        _remainingTicks--;
        if (_remainingTicks == 0 && _renderer != null) {
            _renderer.enabled = false;
        }
    }
}
