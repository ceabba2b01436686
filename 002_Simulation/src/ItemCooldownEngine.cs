/*
 * Tracks readiness per item category for deployable items and pushes it to the cooldown service
 * and to every player-control node of that category. Add subscribes to a deployable node's weapon
 * cooldown events and creates one CooldownState per category, keyed to the first such node's ID,
 * while a PlatoonNode supplies the shared ItemTimer. When a cooldown starts, ReadyTime moves
 * forward by the node's input scale. Each Tick then recomputes readiness from the inventory
 * factor, the timer's progress and threshold, the enabled flag and ReadyTime. nodesDB must be set
 * before any event or tick, because every node lookup goes through it.
 */
using System;
using System.Collections.Generic;
using Fabric;
using Svelto.Context;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class ItemCooldownEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, INodeEngine<INode>, ITickable
{
    private ItemTimer m_RechargeTuning;
    private ItemDescriptorObserver fullObserver;
    private ItemDisabledSource destroyObserver;
    private ItemCooldownService m_categorySetter;
    private IEngineNodeDB m_NodeDB;
    /// <summary>
    /// Holds one entry per category, created by the first deployable node of that category and
    /// never replaced, so later nodes of the same category reuse its stored NodeId. Remove leaves
    /// entries in place; Tick skips an entry once QueryNode fails for its ID.
    /// </summary>
    private Dictionary<ItemCategory, CooldownState> cooldowns = new Dictionary<ItemCategory, CooldownState>();

    public ItemCooldownEngine(ItemDisabledSource disabledSource, ItemDescriptorObserver descriptorObserver)
    {
        destroyObserver = disabledSource;
        fullObserver = descriptorObserver;

        // Both handlers stay registered until OnFrameworkDestroyed removes them.
        destroyObserver.AddAction(OnItemDisabled);
        fullObserver.AddAction(OnItemEnabled);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        destroyObserver.RemoveAction(OnItemDisabled);
        fullObserver.RemoveAction(OnItemEnabled);
    }

    Type[] INodesEngine.AcceptedNodes()
    {
        return new[] {typeof(PlayerControlNode), typeof(PlatoonNode)};
    }

    void INodeEngine<INode>.Add(INode newNode)
    {
        var typedNode = newNode as PlayerControlNode;
        if (typedNode != null)
        {
            var node = typedNode;
            // Only deployable nodes are subscribed and get a state entry, so the enable and
            // disable handlers depend on such a node existing for the category.
            if (node.Transform.IsDeployable())
            {
                var state = node.Weapon;
                state.startCooldown.subscribers += OnStateAdded;
                state.cooldownStillActive.subscribers += OnRechargeStarted;
                state.resetCooldown.subscribers += OnRechargeComplete;
                state.notEnoughPower.subscribers += TryToReloadItem;

                var itemCategory = node.Physics.itemDescriptor.itemCategory;
                if (!cooldowns.ContainsKey(itemCategory))
                {
                    // An entry starts enabled with ReadyTime set to now. Because Tick uses a
                    // strict "Time.time > ReadyTime", the entry can report ready from the next
                    // frame on.
                    var cooldownState = new CooldownState(true, Time.time, node.ID);
                    cooldowns.Add(itemCategory, cooldownState);
                }
            }

            return;
        }

        var typedNode2 = newNode as PlatoonNode;
        if (typedNode2 != null)
        {
            var node = typedNode2;
            // Holds the last PlatoonNode added. While it is null, Tick skips every category.
            m_RechargeTuning = node.vehicle;
        }
    }

    void INodeEngine<INode>.Remove(INode oldNode)
    {
        var typedNode = oldNode as PlayerControlNode;
        if (typedNode != null)
        {
            var node = typedNode;
            if (node.Transform.IsDeployable())
            {
                var state = node.Weapon;
                state.startCooldown.subscribers -= OnStateAdded;
                state.cooldownStillActive.subscribers -= OnRechargeStarted;
                state.resetCooldown.subscribers -= OnRechargeComplete;
                state.notEnoughPower.subscribers -= TryToReloadItem;
            }

            return;
        }

        var typedNode2 = oldNode as PlatoonNode;
        if (typedNode2 != null)
        {
            m_RechargeTuning = null;
        }
    }

    [Inject]
    internal ItemCooldownService CooldownService
    {
        get { return m_categorySetter; }
        set { m_categorySetter = value; }
    }

    private void OnItemEnabled(ref ItemDescriptor descriptor)
    {
        var item = descriptor;
        // Non-module descriptors are ignored. For modules, the category must already have an
        // entry, or the dictionary indexer throws KeyNotFoundException.
        if (!(item is BaseModule)) return;
        var itemCategory = item.itemCategory;
        cooldowns[itemCategory].IsEnabled = true;
    }

    private void OnItemDisabled(ref ItemDescriptor descriptor)
    {
        var item = descriptor;
        if (!(item is BaseModule)) return;
        var itemCategory = item.itemCategory;
        cooldowns[itemCategory].IsEnabled = false;
    }

    private void OnStateAdded(CooldownEvents sender, int nodeId)
    {
        PlayerControlNode node;
        // An ID that no longer resolves to a node is ignored, which leaves readiness and ReadyTime
        // unchanged.
        if (QueryNodes().QueryNode(nodeId, out node))
        {
            var itemCategory2 = node.Physics.itemDescriptor.itemCategory;
            CooldownService
                .SetReady(itemCategory2, false);

            // The input scale serves as the recharge time. For example, at Time.time 10 with a
            // scale of 3, ReadyTime becomes 13, and Tick reports not ready until time passes 13.
            var rechargeTime = node.Input.GetScale();

            CooldownService
                .SetCooldownTime(itemCategory2, rechargeTime);

            cooldowns[itemCategory2].ReadyTime = Time.time + rechargeTime;
        }
    }

    private void OnRechargeStarted(CooldownEvents sender, ItemCategory itemCategory)
    {
        CooldownService.StartRecharge(itemCategory);
    }

    private void OnRechargeComplete(CooldownEvents sender, ItemCategory itemCategory)
    {
        CooldownService.CompleteRecharge(itemCategory);
        // The shared platoon timer is reset on every completed recharge, whatever the category.
        m_RechargeTuning.Reset();
        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517135392), EventAction.PlaySound);
    }

    private void TryToReloadItem(CooldownEvents sender, ItemCategory itemCategory)
    {
        EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517135377), EventAction.PlaySound);
    }

    public void Tick(float deltaSec)
    {
        var iterator = cooldowns.GetEnumerator();
        while (iterator.MoveNext())
        {
            var current = iterator.Current;
            var key = current.Key;
            var value = current.Value;

            if (m_RechargeTuning == null)
                continue;

            PlayerControlNode node;
            if (!QueryNodes().QueryNode(value.NodeId, out node))
                continue;

            var cooldown = node.Inventory.GetFactor();
            // With a factor of zero or less, the item is in range only while the timer's progress
            // is below 1. With a positive factor, the factor must not exceed the timer threshold.
            // For example, factor 0.4 with threshold 0.5 is in range, and 0.6 is not.
            var inRange = cooldown <= 0f && m_RechargeTuning.GetProgress() < 1f ||
                     cooldown > 0f && cooldown <= m_RechargeTuning.GetThreshold();
            // All three must hold: range check, enabled flag and elapsed ReadyTime. Disabling an
            // item therefore forces not-ready on the next tick.
            var ready = inRange && value.IsEnabled && Time.time > value.ReadyTime;
            CooldownService.SetReady(key, ready);
            // Runs every tick for every category, so node ready flags are overwritten each frame.
            SendItemGlobalCooldown(key, ready);
        }
    }

    private void SendItemGlobalCooldown(ItemCategory itemCategory, bool ready)
    {
        // Every node in the category receives the same value, which makes readiness a shared
        // cooldown across nodes of that category.
        var iterator = QueryNodes().QueryNodes<PlayerControlNode>();
        for (var i = 0; i < iterator.Count; i++)
        {
            var nodeTwo = iterator[i];

            if (nodeTwo.Physics.itemDescriptor.itemCategory != itemCategory) continue;

            nodeTwo.Health.GetReady()
                .value = ready;
        }
    }

    private IEngineNodeDB QueryNodes()
    {
        return m_NodeDB;
    }

    public IEngineNodeDB nodesDB
    {
        set { m_NodeDB = value; }
    }

    /// <summary>
    /// Per-category record with mutable fields, changed in place through the dictionary so no
    /// reinsert is needed.
    /// </summary>
    private sealed class CooldownState
    {
        public bool IsEnabled;
        public float ReadyTime;
        public int NodeId;

        public CooldownState(bool isEnabled, float readyTime, int nodeId)
        {
            IsEnabled = isEnabled;
            ReadyTime = readyTime;
            NodeId = nodeId;
        }
    }
}
