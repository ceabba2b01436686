/*
 * Collects, per AI bot, the cube types that others knock off it, and sends them to the network as
 * a heal-cubes-bonus request. Each bot node registers a weighted entry keyed by its player id.
 * Destruction callbacks add counts to that entry and queue it. Tick advances the inherited timed
 * queue, and the ProcessCubeCounts override turns the counts it receives into one network event.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ECS;
using Simulation.Hardware.Weapons;
using Network.Events;
using Svelto.Context;
using Svelto.Ticker;

sealed class HealedCubesBonusRequestHandleEngine : TimedActionQueue, IWaitForFrameworkDestruction, INodesEngine, IInjectionListener, INodeEngine<INode>, ITickable
{
    public HealedCubesBonusRequestHandleEngine() {}

    Type[] INodesEngine.AcceptedNodes()
    {
        return new[]
               {
                   typeof(Simulation.SinglePlayer.AIAgentDataComponentsNode), typeof(PlayerTargetNode)
               };
    }

    void INodeEngine<INode>.Add(INode obj)
    {
        if (obj is Simulation.SinglePlayer.AIAgentDataComponentsNode)
        {
            var node = (Simulation.SinglePlayer.AIAgentDataComponentsNode)obj;
            // Each bot starts with its cached destroyed-cube table and a weight of -1.
            queuedByKey.Add(node.aiBotIdData.playerId, new WeightedSpawnData(node.healedCubesBonusComponent.cachedDestroyedCubes, -1f));
        }
        else if (obj is PlayerTargetNode)
            _playerTargetID = ((PlayerTargetNode)obj).playerTargetGameObjectComponent.playerId;
    }

    void INodeEngine<INode>.Remove(INode obj)
    {
        if (obj is Simulation.SinglePlayer.AIAgentDataComponentsNode)
        {
            var node = (Simulation.SinglePlayer.AIAgentDataComponentsNode)obj;
            WeightedSpawnData healCubesBonusData;
            // Any pending entry is passed to RemoveFromQueue before its key is dropped.
            if (queuedByKey.TryGetValue(node.aiBotIdData.playerId, out healCubesBonusData))
                RemoveFromQueue(healCubesBonusData);
            queuedByKey.Remove(node.aiBotIdData.playerId);
        }
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Delegates over the same method and target compare equal, so the one built at destruction
        // matches this one.
        CubeDestructionObserver.ajfu(new Action<int, int, FasterList<Block>, TargetType>(UpdateHealedCubesBonus));
        RegisterObserver();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        CubeDestructionObserver.ajfv(new Action<int, int, FasterList<Block>, TargetType>(UpdateHealedCubesBonus));
        UnregisterObserver();
    }

    [Inject]
    public CubeDestructionNotifier CubeDestructionObserver { private get; set; }
    [Inject]
    public IEventDispatcher NetworkEventSender { private get; set; }

    void UpdateHealedCubesBonus(int sourceId, int hitPlayerId, FasterList<Block> cube, TargetType targetType)
    {
        // Hits on the player target and self-inflicted hits are ignored.
        if (hitPlayerId != _playerTargetID && hitPlayerId != sourceId)
        {
            var hitHealedCubesBonusRequest = queuedByKey[hitPlayerId];
            var modifiedCachedDestroyedCubes = hitHealedCubesBonusRequest.GetWeights();
            CountCubeTypes(sourceId, cube, modifiedCachedDestroyedCubes);
            // The entry is queued only while its total weight is below zero.
            if (hitHealedCubesBonusRequest.GetTotalWeight() < 0f)
                EnqueueItem(hitHealedCubesBonusRequest);
        }
    }

    protected override void ProcessCubeCounts(Dictionary<int, Dictionary<uint, uint>> dictionary)
    {
        _healCubesBonusRequest.ApplyTable(dictionary);
        NetworkEventSender.SendEvent(NetworkEvent.HealCubesBonusRequest, _healCubesBonusRequest);
        // Cleared after sending, so the next batch starts from an empty table.
        dictionary.Clear();
    }

    void ITickable.Tick(float deltaSec)
    {
        Advance(deltaSec);
    }

    NestedUintMap _healCubesBonusRequest = new NestedUintMap();
    int _playerTargetID;
}
