/*
 * In OnClick, when a selection model is injected, the cube type becomes the selected one if the
 * object injected as inventory reports at least one available. It then logs a heartbeat and
 * bubbles the type up the transform chain. If none is available, it posts the UI error sound
 * instead; with no selection model, nothing happens.
 */
using UnityEngine;
using Svelto.IoC;
using Svelto.SignalChain;

internal sealed class SetCurrentCubeTypeCommand : MonoBehaviour
{
    public CubeTypeID cube;

    void Awake()
    {
        _bubbleSignal = new BubbleSignal<IChainRoot>(transform);
    }

    void OnClick ()
    {
        if (selectedCube != null)
        {
            if (inventory.GetAvailableCount(cube) > 0)
            {
                selectedCube.SetCubeType(cube);
                Telemetry.LogHeartbeatB();

                //pushes the selected cube 'up the chain' so that the listeners above hear it
                _bubbleSignal.Dispatch(cube);
            }
            else
            {
                Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonError));
            }
        }
    }
    
    
    private BubbleSignal<IChainRoot> _bubbleSignal;
    
    [Inject]
    internal ColorSelectionModel selectedCube { private get; set; }
    
    [Inject]
    internal CameraRig inventory { private get; set; }
}
