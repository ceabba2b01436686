/*
 * Registers itself once with the injected GroundHeightTracker in Start, so injection must already
 * be done by then.
 */
using UnityEngine;
using Svelto.IoC;

internal sealed class GroundHeightMarker : MonoBehaviour
{
    [Inject]
    public GroundHeightTracker groundHeight { private get; set; }

    void Start()
    {
        groundHeight.CaptureHeight(this);
    }
}
