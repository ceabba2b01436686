/*
 * Keeps track of power-source components on machines so that overclocker level changes reach them.
 * When a step starts, the machine's root is scanned. For a player machine every IPowerSource joins
 * one shared player list. For any other machine only ElectroplateCube, CubeEnemyRadar and
 * CubeRadarJammer components are kept, in a list keyed by machine id. A level change calls LevelUp
 * on the matching list, and a completed step drops non-player lists. Listeners are attached after
 * injection and detached on framework destruction.
 */
using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class OverclockTargetTracker : IWaitForFrameworkDestruction, IInjectionListener
{
    void IInjectionListener.OnDependenciesInjected()
    {
        EventBus.AddStepStartedListener(new Action<SlotData>(this.SpawnSniper));
        Overclocker.LevelChanged += new Action<int, uint, OverclockerLevelData>(this.PostReload);
        EventBus.AddStepCompletedListener(new Action<MachineRemovedData>(this.OnAttackActionPerformed));
    }

    [Inject]
    internal TutorialEventHub EventBus { private get; set; }

    [Inject]
    internal TargetingService TargetClassifier { private get; set; }

    [Inject]
    internal IOverclockerView Overclocker { private get; set; }

    private void OnAttackActionPerformed(MachineRemovedData attackEvent)
    {
        // The indexer below requires that SpawnSniper already ran for this non-player id;
        // otherwise it throws KeyNotFoundException.
        if (!this.TargetClassifier.IsTargetType(TargetType.Player, attackEvent.MachineId))
        {
            this.m_AllEnemyDamageWielders[attackEvent.MachineId].Clear();
            this.m_AllEnemyDamageWielders.Remove(attackEvent.MachineId);
        }
    }

    public void OnFrameworkDestroyed()
    {
        EventBus.RemoveStepStartedListener(new Action<SlotData>(this.SpawnSniper));
        EventBus.RemoveStepCompletedListener(new Action<MachineRemovedData>(this.OnAttackActionPerformed));
        // Event removal with a fresh delegate works because delegates with the same target and
        // method compare equal.
        Overclocker.LevelChanged -= new Action<int, uint, OverclockerLevelData>(this.PostReload);
    }

    private void PostReload(int inventoryId, uint memberID, OverclockerLevelData upgraded)
    {
        if (this.TargetClassifier.IsTargetType(TargetType.Player, inventoryId))
        {
            // All player machines share one list, so a level change for any player id levels up
            // every player source.
            for (int i = 0; i < this.m_PlayerListDamageWielders.Count; i++)
                this.m_PlayerListDamageWielders[i].LevelUp(upgraded);
        }
        else
        {
            List<IPowerSource> list;
            
            // Level changes for unknown non-player ids are ignored.
            if (this.m_AllEnemyDamageWielders.TryGetValue(inventoryId, out list))
            {
                for (int j = 0; j < list.Count; j++)
                    list[j].LevelUp(upgraded);
            }
        }
    }

    private void SpawnSniper(SlotData gridReadyEvent)
    {
        if (this.TargetClassifier.IsTargetType(TargetType.Player, gridReadyEvent.id))
        {
            MonoBehaviour[] componentsInChildren = gridReadyEvent.icon.Root.GetComponentsInChildren<MonoBehaviour>();
            foreach (MonoBehaviour monoBehaviour in componentsInChildren)
            {
                // Player entries build up across events; nothing in this class removes them.
                if (monoBehaviour is IPowerSource)
                    this.m_PlayerListDamageWielders.Add(monoBehaviour as IPowerSource);
            }
        }
        else
        {
            List<IPowerSource> value = new List<IPowerSource>();
            
            MonoBehaviour[] componentsInChildren2 = gridReadyEvent.icon.Root.GetComponentsInChildren<MonoBehaviour>();
            foreach (MonoBehaviour monoBehaviour2 in componentsInChildren2)
            {
                if (monoBehaviour2 is ElectroplateCube || monoBehaviour2 is CubeEnemyRadar || monoBehaviour2 is CubeRadarJammer)
                    value.Add(monoBehaviour2 as IPowerSource);
            }
            
            // A repeated id replaces the earlier list.
            this.m_AllEnemyDamageWielders[gridReadyEvent.id] = value;
        }
    }

    /// <summary>
    /// Adds a player source outside the event path, to the same shared list.
    /// </summary>
    internal void AddPlayerTarget(IPowerSource beam)
    {
        this.m_PlayerListDamageWielders.Add(beam);
    }

    private List<IPowerSource> m_PlayerListDamageWielders = new List<IPowerSource>();
    private Dictionary<int, List<IPowerSource>> m_AllEnemyDamageWielders = new Dictionary<int, List<IPowerSource>>();
}
