/*
 * Plays and stops a looping spin sound through Fabric for each weapon spin node, and every tick
 * feeds the spin progress into the sound's power parameter. Add and Remove subscribe and
 * unsubscribe the spin start and stop events, whose handlers look the node up by ID and post play
 * or stop on the GameObject behind the node's spin state component. The node database arrives
 * through the nodesDB setter and must be set before any tick or spin event.
 */
using Fabric;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.Ticker;
using UnityEngine;

internal sealed class SpinLoopAudioEngine : SingleNodeEngine<WeaponSpinNode2>, IEngine, IQueryableNodeEngine, ITickable, ITickableBase
{
    private IEngineNodeDB _nodesDB;

    public IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    public void Tick(float deltaSec)
    {
        WeaponSpinNode2 vehicle;
        int i;
        float gap;
        SpinConfigNode config;
        var configNodes = GetNodesDB().QueryIndexableNodes<SpinConfigNode>();
        FasterReadOnlyListCast<INode, WeaponSpinNode2> nodes = GetNodesDB().QueryNodes<WeaponSpinNode2>();
        for (i = 0; i < nodes.Count; i++)
        {
            vehicle = nodes[i];
            // Each spin node needs a SpinConfigNode stored under the same ID, since config is used
            // without a null check.
            config = configNodes[vehicle.ID] as SpinConfigNode;
            gap = config.weaponData.GetOutput().elapsedSpinningPercentage;

            // A spin progress of zero leaves the parameters untouched.
            if (gap > 0f)
            {
                GameObject go = ((UnityEngine.Component)vehicle.SpinStateComponent.T).gameObject;
                Fabric.EventManager.Instance.SetParameter(vehicle.SpinAudioComponent.spinLoopAudioEvent, vehicle.SpinAudioComponent.spinLoopPowerParameter, gap, go);

                Fabric.EventManager.Instance.SetParameter(vehicle.SpinTargetComponent.spinLoopAudioEvent, vehicle.SpinAudioComponent.spinLoopPowerParameter, gap, go);
            }
        }
    }
    protected override void Add(WeaponSpinNode2 entity)
    {
        entity.SpinEventComponent.spinStarted.subscribers += OnSpinStarted;
        entity.SpinEventComponent.spinStopped.subscribers += OnSpinStopped;
    }
    protected override void Remove(WeaponSpinNode2 entity)
    {
        entity.SpinEventComponent.spinStarted.subscribers -= OnSpinStarted;
        entity.SpinEventComponent.spinStopped.subscribers -= OnSpinStopped;
    }

    void OnSpinStarted(int ID)
    {
        WeaponSpinNode2 vehicle = GetNodesDB().QueryNode<WeaponSpinNode2>(ID);
        PlaySpinLoopSound(vehicle);
    }

    void OnSpinStopped(int ID)
    {
        WeaponSpinNode2 vehicle = GetNodesDB().QueryNode<WeaponSpinNode2>(ID);
        StopSpinLoopSound(vehicle);
    }

    void PlaySpinLoopSound(WeaponSpinNode2 vehicle)
    {
        Fabric.EventManager.Instance.PostEvent(vehicle.SpinAudioComponent.spinLoopAudioEvent, EventAction.PlaySound, null, ((UnityEngine.Component)vehicle.SpinStateComponent.T).gameObject);
    }

    void StopSpinLoopSound(WeaponSpinNode2 vehicle)
    {
        // Stopping checks that the Fabric manager still exists, so stop events that arrive after
        // it is gone post nothing.
        if (Fabric.EventManager.Instance != null)
        {
            Fabric.EventManager.Instance.PostEvent(vehicle.SpinAudioComponent.spinLoopAudioEvent, EventAction.StopSound, null, ((UnityEngine.Component)vehicle.SpinStateComponent.T).gameObject);
        }
    }
}
