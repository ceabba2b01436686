/*
 * Keeps one ICubeTarget per target id and drives them all: Tick calls UpdateBody on each target
 * and PhysicsTick calls UpdateLegs. A step-started event from the event hub creates a target: a
 * CubeLegController built through ComponentFactory for the local player, or a CubeLegsSystem for
 * other players when bots are enabled. A step-completed event removes the target. Leg events are
 * matched to a target through the leg's root object; a removal whose root isn't a registered
 * player goes to every target.
 */
using System;
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

class PlayerTargetTracker : IWaitForFrameworkDestruction, IInjectionListener, IPhysicallyTickable, ITickable
{
    [Inject]
    public ActionRegistry PlayerInputContext { protected get; set; }

    [Inject]
    public TutorialEventHub EventBus { private get; set; }

    [Inject]
    public TargetLinkIndex TargetIdResolver { private get; set; }

    [Inject]
    public TargetRegistry TargetLookup { private get; set; }

    [Inject]
    public TargetingService TeamResolver { private get; set; }

    [Inject]
    public ComponentFactory ComponentFactory { private get; set; }

    [Inject]
    public CubeDataProvider CubeDataProvider { private get; set; }

    protected Dictionary<int, ICubeTarget> targetsById = new Dictionary<int, ICubeTarget>();

    public PlayerTargetTracker(){}

    /// <summary>
    /// Registration waits for injection because EventBus is an injected property.
    /// </summary>
    public void OnDependenciesInjected()
    {
        EventBus.AddStepStartedListener(new Action<SlotData>(OnCubeLegCreated));
        EventBus.AddStepCompletedListener(new Action<MachineRemovedData>(OnMachineRemoved));
    }

    /// <summary>
    /// Removal builds new delegates over the same methods; C# delegates with the same target and
    /// method compare equal.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        EventBus.RemoveStepStartedListener(new Action<SlotData>(OnCubeLegCreated));
        EventBus.RemoveStepCompletedListener(new Action<MachineRemovedData>(OnMachineRemoved));
    }

    /// <summary>
    /// Maps the machine id to the target id used as the key. Dictionary.Remove does nothing if that
    /// key is absent.
    /// </summary>
    void OnMachineRemoved(MachineRemovedData obj)
    {
        var key = TargetIdResolver.GetSecondaryValue(TargetType.Player, obj.MachineId);

        targetsById.Remove(key);
    }

    protected virtual void OnCubeLegCreated(SlotData slotData)
    {
        // The key is the icon's LastWeaponIndex, and the indexer replaces any target already
        // stored under it. If neither branch applies, no target is created.
        var targetId = slotData.icon.LastWeaponIndex;
        if (TeamResolver.IsMe(TargetType.Player, slotData.id))
        {
            // The arguments must match a CubeLegController constructor: root, its CubeVisual
            // child, ground mask, cube data and input context. ComponentFactory also registers the
            // result if it is a legacy component.
            targetsById[targetId] = ComponentFactory.CreateComponent(typeof(CubeLegController),
                                                                     new object[]
                                                                     {
                                                                         slotData.icon.Root,
                                                                         slotData.icon.Root
                                                                                 .GetComponentInChildren<CubeVisual>(),
                                                                         LayerMasks.GroundContactMask,
                                                                         CubeDataProvider, PlayerInputContext
                                                                     })
                                                               as CubeLegController;
        } else if(PlatformInfo.UseAnyBot())
        {
            targetsById[targetId] = new CubeLegsSystem(slotData.icon.Root);
        }
    }

    /// <summary>
    /// Adding or removing targets during this loop would make Dictionary enumeration throw
    /// InvalidOperationException. The same holds for PhysicsTick and RemoveFromAll.
    /// </summary>
    public void Tick(float deltaTime)
    {
        using (var enumerator = targetsById.GetEnumerator())
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.UpdateBody(deltaTime);
            }
    }

    public void PhysicsTick(float deltaTime)
    {
        using (var enumerator = targetsById.GetEnumerator())
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.UpdateLegs(deltaTime);
            }
    }

    /// <summary>
    /// Only a target stored under the id of the leg's root object receives the added leg.
    /// </summary>
    public void ForwardLegEvent(CubeLeg obj)
    {
        GameObject root = ObjectUtilities.GetRootObject(obj.T);
        var key = TargetLookup.GetId(TargetType.Player, root);

        ICubeTarget target;
        if (targetsById.TryGetValue(key, out target))
            target.OnLegAdded(obj);
    }

    /// <summary>
    /// A null root is ignored. A root that isn't a registered player object sends the removal to
    /// every target, so whichever target holds the leg can drop it.
    /// </summary>
    public void RouteLegEvent(CubeLeg obj)
    {
        GameObject root = ObjectUtilities.GetRootObject(obj.T);
        if (root != null)
        {
            var containsLocalTarget = TargetLookup.ContainsObjectKey(TargetType.Player, root);
            if(containsLocalTarget)
            {
                var key = TargetLookup.GetId(TargetType.Player, root);
                if (targetsById.ContainsKey(key))
                    targetsById[key].OnLegRemoved(obj);
            }
            else
                RemoveFromAll(obj);
        }
    }

    /// <summary>
    /// Finds the local player's target through the player id and the secondary-value lookup, and
    /// resets its legs only if such a target exists.
    /// </summary>
    public void NotifyPlayerTarget()
    {
        var localPlayerTargetId = TargetIdResolver.GetSecondaryValue(TargetType.Player, TeamResolver.GetLocalPlayerId());
        ICubeTarget target;
        if(targetsById.TryGetValue(localPlayerTargetId, out target))
            target.OnLegsReset();
    }

    void RemoveFromAll(CubeLeg obj)
    {
        using (var enumerator = targetsById.GetEnumerator())
            while (enumerator.MoveNext())
            {
                var cur = enumerator.Current;
                cur.Value.OnLegRemoved(obj);
            }
    }
}
