/*
 * Decides when the selected weapon's reload indicator is shown for the local player, using two
 * reasons: a cooldown still running after a shot, and vehicle power below the weapon's energy
 * cost. OnItemSelected sets the current item, OnWeaponFired records when a cooldown ends, and Tick
 * removes expired cooldowns and checks power every frame. Item enabled and disabled events switch
 * the indicator directly. Both reasons share one key from EntityGroupMapper, and each reason
 * clears the indicator only if the other is not holding it.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.Ticker;
using UnityEngine;

sealed class WeaponCooldownEngine2 : IWaitForFrameworkDestruction, INodesEngine, IQueryableNodeEngine, IInjectionListener, INodeEngine<INode>, ITickable
{
    readonly IntObserver _weaponFiredObserver;
    readonly ItemDisabledSource _itemDisabledSource;
    readonly ItemDescriptorObserver _itemEnabledObserver;

    ItemDescriptor _currentItem;
    int _localPlayerId;
    PlatoonNode _platoonNode;
    IEngineNodeDB _nodesDB;

    /// <summary>
    /// Maps a weapon key to the realtimeSinceStartup value at which that weapon's cooldown ends.
    /// </summary>
    readonly Dictionary<int, float> _cooldownEnds = new Dictionary<int, float>();
    /// <summary>
    /// Keys of weapons whose energy cost is currently above the available power.
    /// </summary>
    readonly HashSet<int> _lowPowerItems = new HashSet<int>();
    /// <summary>
    /// Keys to remove after the loop over _cooldownEnds, because a Dictionary cannot be changed
    /// during foreach.
    /// </summary>
    readonly FasterList<int> _expiredCooldowns = new FasterList<int>();

    public WeaponCooldownEngine2(IntObserver weaponFiredObserver, ItemDisabledSource itemDisabledSource, ItemDescriptorObserver itemEnabledObserver)
    {
        _weaponFiredObserver = weaponFiredObserver;
        _weaponFiredObserver.AddAction(new ObserverAction<int>(OnWeaponFired));
        _itemDisabledSource = itemDisabledSource;
        _itemDisabledSource.AddAction(new ObserverAction<ItemDescriptor>(OnItemDisabled));
        _itemEnabledObserver = itemEnabledObserver;
        _itemEnabledObserver.AddAction(new ObserverAction<ItemDescriptor>(OnItemEnabled));
    }

    [Inject]
    internal WeaponStateController WeaponView { private get; set; }

    [Inject]
    internal InventoryEvents GameState { private get; set; }

    public IEngineNodeDB nodesDB
    {
        set { _nodesDB = value; }
    }

    /// <summary>
    /// The selection listener is registered here, after injection, because GameState is still null
    /// in the constructor.
    /// </summary>
    void IInjectionListener.OnDependenciesInjected()
    {
        GameState.AddItemAddedListener(new Action<int, ItemDescriptor>(OnItemSelected));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _weaponFiredObserver.RemoveAction(new ObserverAction<int>(OnWeaponFired));
        _itemDisabledSource.RemoveAction(new ObserverAction<ItemDescriptor>(OnItemDisabled));
        _itemEnabledObserver.RemoveAction(new ObserverAction<ItemDescriptor>(OnItemEnabled));
    }

    Type[] INodesEngine.AcceptedNodes()
    {
        return new Type[] { typeof(VisibilityNode), typeof(PlatoonNode) };
    }

    /// <summary>
    /// The PlatoonNode is kept as the source of vehicle power. Only a VisibilityNode that is owned
    /// locally sets _localPlayerId.
    /// </summary>
    void INodeEngine<INode>.Add(INode node)
    {
        if (node is PlatoonNode)
        {
            _platoonNode = node as PlatoonNode;
        }
        else if (node is VisibilityNode)
        {
            VisibilityNode visibilityNode = node as VisibilityNode;

            if (visibilityNode.ownerComponent.weaponOwnedByMe)
                _localPlayerId = visibilityNode.ownerComponent.ownerId;
        }
    }

    void INodeEngine<INode>.Remove(INode node)
    {
        if (node is PlatoonNode)
            _platoonNode = null;
    }

    /// <summary>
    /// Only a GenericItemDescriptor equal to the current item affects the indicator: enabling it
    /// hides the indicator, and disabling it (below) shows it.
    /// </summary>
    void OnItemEnabled(ref ItemDescriptor item)
    {
        if (_currentItem != null && item is GenericItemDescriptor && _currentItem.Equals(item))
            WeaponView.NotifyReloadState(false);
    }

    void OnItemDisabled(ref ItemDescriptor item)
    {
        if (_currentItem != null && item is GenericItemDescriptor && _currentItem.Equals(item))
            WeaponView.NotifyReloadState(true);
    }

    /// <summary>
    /// A cooldown starts only for the local player's shot with the current item, and only if it
    /// lasts longer than one second; shorter cooldowns never show the indicator. The search stops
    /// at the first matching node.
    /// </summary>
    void OnWeaponFired(ref int playerId)
    {
        if (playerId != _localPlayerId)
            return;

        var nodes = GetNodesDB().QueryNodes<VisibilityNode>();

        for (int i = 0; i < nodes.Count; i++)
        {
            VisibilityNode node = nodes[i];

            if (node.ownerComponent.ownerId == playerId
                && node.itemDescriptorComponent.itemDescriptor.Equals(_currentItem)
                && node.cooldownComponent.GetCooldownTime() > 1f)
            {
                int key = EntityGroupMapper.GetGroupId(_currentItem);
                // Uses real time, so Time.timeScale does not move the end. Example: a shot at 100
                // s with a 3 s cooldown ends at 103 s.
                _cooldownEnds[key] = Time.realtimeSinceStartup + node.cooldownComponent.GetCooldownTime();
                WeaponView.NotifyReloadState(true);
                return;
            }
        }
    }

    public void Tick(float deltaSec)
    {
        if (_currentItem == null)
            return;

        if (_cooldownEnds.Count > 0)
        {
            foreach (KeyValuePair<int, float> cooldown in _cooldownEnds)
            {
                int category, size;
                EntityGroupMapper.GetItemCategoryAndItemSize(cooldown.Key, out category, out size);

                // An expired entry is handled only if it decodes to the current item's category
                // and size. Expired entries of other weapons stay until that weapon is selected
                // again.
                if (Time.realtimeSinceStartup >= cooldown.Value
                    && (int)_currentItem.itemCategory == category
                    && (int)_currentItem.itemSize == size)
                {
                    // If power is still too low, the indicator stays on while the cooldown entry
                    // is dropped.
                    if (_lowPowerItems.Contains(cooldown.Key) == false)
                        WeaponView.NotifyReloadState(false);

                    _expiredCooldowns.Add(cooldown.Key);
                }
            }

            if (_expiredCooldowns.Count > 0)
            {
                for (int i = 0; i < _expiredCooldowns.Count; i++)
                    _cooldownEnds.Remove(_expiredCooldowns[i]);

                _expiredCooldowns.Clear();
            }
        }

        var nodes = GetNodesDB().QueryNodes<VisibilityNode>();

        for (int i = 0; i < nodes.Count; i++)
        {
            VisibilityNode node = nodes[i];
            float energyCost = node.energyComponent.GetEnergyCost();

            // The chaingun's cost is scaled by the frame time before the check. Example: a cost of
            // 300 with deltaTime 0.02 gives 6, which is under 10, so no power check runs this
            // frame.
            if (_currentItem.itemCategory == ItemCategory.Chaingun)
                energyCost *= Time.deltaTime;

            // Costs below 10 are ignored. This step needs _platoonNode to have been added.
            if (node.itemDescriptorComponent.itemDescriptor.Equals(_currentItem) && energyCost >= 10f)
            {
                int key = EntityGroupMapper.GetGroupId(_currentItem);

                if (_platoonNode.vehicle.GetPower() < energyCost && _lowPowerItems.Contains(key) == false)
                {
                    WeaponView.NotifyReloadState(true);
                    _lowPowerItems.Add(key);
                }
                else if (_platoonNode.vehicle.GetPower() >= energyCost && _lowPowerItems.Contains(key))
                {
                    // Power is back, but a cooldown still running keeps the indicator on.
                    if (_cooldownEnds.ContainsKey(key) == false)
                        WeaponView.NotifyReloadState(false);

                    _lowPowerItems.Remove(key);
                }

                // Only the first node that matches the current item is checked.
                break;
            }
        }
    }

    /// <summary>
    /// Selecting an item clears the indicator at once, while entries already in _cooldownEnds and
    /// _lowPowerItems are kept.
    /// </summary>
    void OnItemSelected(int playerId, ItemDescriptor item)
    {
        _currentItem = item;
        WeaponView.NotifyReloadState(false);
    }

    IEngineNodeDB GetNodesDB()
    {
        return _nodesDB;
    }
}
