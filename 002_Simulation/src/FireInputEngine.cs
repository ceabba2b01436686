/*
 * Every tick while GameStatus is enabled, copies fire input from each ProfileNode's machine input
 * into its player input, raising shooting events when fire1 is positive. A pause flag comes from
 * the observer registered in the constructor, which is removed on framework destruction. While
 * paused, nodes owned by this client are skipped and other nodes keep updating.
 */
using System;
using Svelto.ECS;
using Svelto.Ticker;
using Svelto.Observer;
using Svelto.DataStructures;
using Svelto.Context;
using Svelto.IoC;

internal sealed class FireInputEngine : IWaitForFrameworkDestruction, IEngine, IQueryableNodeEngine, ITickable
{
    public FireInputEngine(
        IntObservable4 onPlayerShootingObservable,
        IntraNamespaceBoolObserver globalPauseObserver)
    {
        _globalPauseObserver = globalPauseObserver;

        _globalPauseObserver.AddAction(onPauseToggled);

        _onPlayerShootingObservable = onPlayerShootingObservable;
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _globalPauseObserver.RemoveAction(onPauseToggled);
    }

    [Inject]
    public VisibilityState GameStatus { private get; set; }

    public Type[] AcceptedNodes()
    {
        return new[] { typeof(ProfileNode) };
    }

    void onPauseToggled(ref bool isPaused)
    {
        _globalPaused = isPaused;
    }

    public void Tick(float deltaSec)
    {
        if (GameStatus.IsEnabled)
        {
            FasterReadOnlyListCast<INode, ProfileNode> scouts = GetNodesDB().QueryNodes<ProfileNode>();

            for (int i = 0; i < scouts.Count; ++i)
            {
                var scout = scouts[i];

                if (_globalPaused && scout.movementData.ownedByMe)
                    continue;

                // scout.ID is copied into the parameter, so handlers that change the ref id cannot
                // alter the node's ID.
                UpdateInput(scout.playerInput, scout.ID);
            }
        }
    }

    private void UpdateInput(PlayerInput scoutInput, int id)
    {
        var machineInput = scoutInput.machineInput;

        scoutInput.fire1 = machineInput.fire1;

        if (machineInput.fire1 > 0.0f)
        {
            // Both dispatches share the local id, so a handler that changes it passes the new
            // value on to the later dispatch.
            _onPlayerShootingObservable.Dispatch(ref id);
            scoutInput.firePressed.Dispatch(ref id);
        }

        scoutInput.fire2 = machineInput.fire2;
        // zoomPressed fires on every update, whether or not fire2 is held.
        scoutInput.zoomPressed.Dispatch(ref id);
    }

    public IEngineNodeDB nodesDB { set { _group = value; } }

    IEngineNodeDB GetNodesDB()
    {
        return _group;
    }

    private bool _globalPaused;
    private IntraNamespaceBoolObserver _globalPauseObserver;
    private IntObservable4 _onPlayerShootingObservable;
    private IEngineNodeDB _group;
}
