/*
 * Reacts to cell changes on PlayerNode3 entities. Add subscribes to each node's cell-changed event
 * and indexes the node by ID; Remove undoes both. On a change, the handler computes a target
 * position from the node's world info, takes the event's direction, and passes both to the
 * injected ProjectileSpawner's Spawn. It then dispatches the robot ID through the reference-frame,
 * local, physics and sfx plan dispatchers, in that order. For nodes whose energy data reports a
 * player, the rotation cost is also sent through the FloatObservable given to the constructor.
 */
using System;
using System.Collections.Generic;
using Svelto.ECS;
using Svelto.IoC;

internal sealed class MovementEngine : IEngine, INodesEngine, INodeEngine<INode>
{
    readonly FloatObservable _rotationCostSignal;
    Dictionary<int, PlayerNode3> _rotationNodes = new Dictionary<int, PlayerNode3>();

    public MovementEngine(FloatObservable _rotationCostSignal)
    {
        this._rotationCostSignal = _rotationCostSignal;
    }

    [Inject]
    internal ProjectileSpawner Mover { get; private set; }

    public Type[] AcceptedNodes()
    {
        return new []{ typeof(PlayerNode3) };
    }

    public void Add(INode node)
    {
        var robotRotationNode = node as PlayerNode3;

        robotRotationNode.robotRotationEngineData.GetCellChanged().subscribers += OnRobotCellChanged;
        
        // Dictionary.Add throws if a node with the same ID is added again before being removed.
        _rotationNodes.Add(robotRotationNode.ID, robotRotationNode);
    }
    
    public void Remove(INode node)
    {
        var robotRotationNode = node as PlayerNode3;

        robotRotationNode.robotRotationEngineData.GetCellChanged().subscribers -= OnRobotCellChanged;
        
        _rotationNodes.Remove(robotRotationNode.ID);
    }

    void OnRobotCellChanged(HitEventSource pos, int robotID)
    {
        PlayerNode3 robotRotationNode;
        
        // Events for IDs that are not currently indexed are ignored.
        if (_rotationNodes.TryGetValue(robotID, out robotRotationNode))
        {
            var localUpVector = AimDirectionCalculator.GetTargetPosition(robotRotationNode.worldInfoEngineData);
            var worldUpVector = pos.GetDirection();
            
            Mover.Spawn(robotRotationNode, ref localUpVector, ref worldUpVector);
            
            robotRotationNode.planEngineData.GetReferenceFramesDispatcher().Dispatch(ref robotID);
            
            robotRotationNode.planEngineData.GetLocalMovementDispatcher().Dispatch(ref robotID);
            robotRotationNode.planEngineData.GetPhysicsMovementDispatcher().Dispatch(ref robotID);
            robotRotationNode.planEngineData.GetSfxPlanDispatcher().Dispatch(ref robotID);

            if (robotRotationNode.energyEngineData.IsPlayer() == true)
            {
                float rotationCost = robotRotationNode.statsEngineData.GetRotationCost();
                // Copied into a local because Dispatch takes its argument by ref, which needs a
                // variable rather than a method result.
                _rotationCostSignal.Dispatch(ref rotationCost);
            }
        }
    }
}
