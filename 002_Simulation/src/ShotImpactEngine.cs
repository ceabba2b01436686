/*
 * Engine for DroneNode entities. On Add it subscribes OnCollision to the node's cell-changed event
 * and indexes the node by ID; Remove undoes both. When the event fires for a known ID, the engine
 * spawns an impact at the node's target position facing its forward direction and restarts an
 * animation. It then dispatches the ID through four dispatchers and, for a locally owned weapon,
 * sends the node's factor on the timer signal.
 */
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

sealed class ShotImpactEngine : IEngine, INodesEngine, INodeEngine<INode>
{
    private FloatObservable _timerUpdateSignal;
    private ProjectileSpawner _impactResolver;

    /// <summary>
    /// Lookup from entity ID to node. OnCollision uses the ID it receives to find the node here.
    /// </summary>
    private Dictionary<int, DroneNode> _structureIdToEntityLookup = new Dictionary<int, DroneNode>();

    public ShotImpactEngine(FloatObservable timerUpdateSignal) {
        _timerUpdateSignal = timerUpdateSignal;
    }

    System.Type[] INodesEngine.AcceptedNodes()
    {
        return new[] {typeof(DroneNode)};
    }

    void INodeEngine<INode>.Add(INode node)
    {
        var pathwayEntityView = node as DroneNode;

        pathwayEntityView.ldk.GetCellChanged().subscribers += OnCollision;

        _structureIdToEntityLookup.Add(pathwayEntityView.ID, pathwayEntityView);
    }

    void INodeEngine<INode>.Remove(INode node)
    {
        var pathwayEntityView = node as DroneNode;

        pathwayEntityView.ldk.GetCellChanged().subscribers -= OnCollision;

        _structureIdToEntityLookup.Remove(pathwayEntityView.ID);
    }

    [Inject]
    internal ProjectileSpawner ImpactResolver { get { return _impactResolver; } private set { _impactResolver = value; } }

    /// <summary>
    /// IDs not in the lookup, such as those of removed nodes, are ignored.
    /// </summary>
    void OnCollision(HitEventSource targetType, int simulationID)
    {
        DroneNode pathwayEntityView;

        if (_structureIdToEntityLookup.TryGetValue(simulationID, out pathwayEntityView))
        {
            var groundPos = AimDirectionCalculator.GetTargetPosition(pathwayEntityView.lcv);
            Vector3 forward = pathwayEntityView.lcw.GetForwardTransform().forward;

            ImpactResolver.Spawn(pathwayEntityView, ref groundPos, ref forward);
            // Layer -1 lets the Animator find the state by name, and time 0 plays it from the
            // start even if it is already playing.
            pathwayEntityView.mso.GetAnimator().Play(ObfuscatedStrings.GetString(1517136386), -1, 0f);
            // The four dispatches run in this fixed order, each with the same simulation ID.
            pathwayEntityView.ldj.GetReferenceFramesDispatcher().Dispatch(ref simulationID);
            pathwayEntityView.ldj.GetLocalMovementDispatcher().Dispatch(ref simulationID);
            pathwayEntityView.ldj.GetPhysicsMovementDispatcher().Dispatch(ref simulationID);
            pathwayEntityView.ldj.GetSfxPlanDispatcher().Dispatch(ref simulationID);

            if (pathwayEntityView.lda.weaponOwnedByMe)
            {
                // Only the local player's weapon reports the factor through _timerUpdateSignal.
                float timeLeft = pathwayEntityView.ldg.GetFactor();
                _timerUpdateSignal.Dispatch(ref timeLeft);
            }
        }
    }
}
