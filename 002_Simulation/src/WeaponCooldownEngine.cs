/*
 * Decides when each weapon group may fire and how long its cooldown lasts. ActorNodes are indexed
 * by ID and grouped into one cooldown tracker per slot index, with one representative node per
 * item descriptor used for stats. Fire requests and fire results both go through TryFire, which
 * checks the active item, item count, remaining cooldown and energy before dispatching and adding
 * the full cooldown. The full cooldown is recomputed from fire rate, item count, spin bonus and
 * chaingun spin-up whenever slots, stats or spin change. LateTick counts cooldowns and spin timers
 * down every frame.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Observer;
using Svelto.Ticker;
using UnityEngine;

internal sealed class WeaponCooldownEngine: IWaitForFrameworkDestruction, IEngine, INodesEngine, IQueryableNodeEngine, IInjectionListener, INodeEngine<INode>, ILateTickable, ITickableBase
{	    
	readonly Dictionary<int, ActorNode> _nodesIndexMap = new Dictionary<int, ActorNode> (200);
	readonly Dictionary<int, ItemCooldownTracker> _nodesPerGroup = new Dictionary<int, ItemCooldownTracker> (24);
    /// <summary>
    /// Holds one representative node per descriptor. Entries are not removed in Remove; Add
    /// replaces one whose node has left the index map.
    /// </summary>
    readonly Dictionary<ItemDescriptor, ActorNode> _weaponsAmmoNodes = new Dictionary<ItemDescriptor, ActorNode>(5);

    private readonly ObserverHost               _WeaponFireRequest;
    private readonly IntObservable6         _mWeaponFireResult;
    private ItemTimer _playerMoveSpeed;

    /// <summary>
    /// A single throttle shared by all groups, so not-ready notices go out at most once per
    /// kTimeUntilReloadKills.
    /// </summary>
    private float _nextFireTime;
    private float _nextSoundTime;
    private readonly IntObserver3 _readonlyFireRequest;
    private readonly IntegerObserver2 _readonlyFireResult;
    private InventoryEvents _localPlayer;
    private ItemCooldownService _playerEnergy;

    private IEngineNodeDB _enginesDB;
    private bool  _playSound = true;
	
	/// <summary>
	/// Subscribes to fire requests and fire results at construction; both subscriptions are removed
	/// on framework destruction.
	/// </summary>
	public WeaponCooldownEngine(ObserverHost WeaponFireRequest, IntObservable6  mWeaponfireresult, IntObserver3 fireRequest, IntegerObserver2 fireFinished)
    {
        _WeaponFireRequest = WeaponFireRequest;
        _mWeaponFireResult = mWeaponfireresult;
		_readonlyFireRequest = fireRequest;
		_readonlyFireResult = fireFinished;

		_readonlyFireRequest.AddAction(OnFireRequested);
		_readonlyFireResult.AddAction(OnFireResult);
    }
	
	void IInjectionListener.OnDependenciesInjected()
	{
		ItemBroadcaster.AddItemAddedListener(OnItemAdded);
	}
	
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		ItemBroadcaster.RemoveItemAddedListener(OnItemAdded);

		_readonlyFireRequest.RemoveAction(OnFireRequested);
		_readonlyFireResult.RemoveAction(OnFireResult);
	}

	[Inject]
	internal InventoryEvents ItemBroadcaster
	{
		get { return _localPlayer; }
		set { _localPlayer = value; }
	}
	
	[Inject]
	internal ItemCooldownService ItemEffects
	{
	    get { return _playerEnergy; }
	    set { _playerEnergy = value; }
	}
	
	/// <summary>
	/// Only the current item of each group counts down. Remaining cooldown is decreased while it is
	/// above zero, so it can end slightly negative, and TryFire adds the full cooldown onto that
	/// remainder: adding 0.5 to -0.01 leaves 0.49.
	/// </summary>
	public void LateTick(float dt)
	{
		foreach (var group in _nodesPerGroup) 
		{
			var aGroup = group.Value;
			var weaponDescriptor = aGroup.GetCurrentItem();
			float cooldown;

			//Cooldown timer of the weapon, ticked for current weapon in each group
			if(weaponDescriptor != null && aGroup.cooldownDurations.TryGetValue(weaponDescriptor, out cooldown))
			{
				if(cooldown > 0)
				{
					aGroup.cooldownDurations[weaponDescriptor] -= dt;
				}

				var groupID = group.Key;

				//Cooldown spin multiplier, ticked for current weapon in each group
				var spinMultipliersManager = aGroup.itemStates[weaponDescriptor];
				// minValue acts as the spin bonus timer and maxValue as the bonus itself; when the
				// timer runs out, both return to 0.
				if(spinMultipliersManager.minValue > 0)
				{
					spinMultipliersManager.minValue -= dt;
					if(spinMultipliersManager.minValue <= 0)
					{
						spinMultipliersManager.minValue = 0;
						spinMultipliersManager.maxValue = 0;
					}
				}

				//Called here regardless of fire events happening to support cooldown spin multipliers from chaingun
				updateWeaponCooldownTimer(aGroup, groupID);
			}
		}
	}
	
	public System.Type[] AcceptedNodes()
	{
		return new []{ typeof(ActorNode), typeof(PlatoonNode), typeof(LifetimeNode) };
	}
	
	public void Add(INode node)
	{
		if (node is ActorNode)
		{
			var weaponAmmoEntityView = node as ActorNode;
			// Dictionary.Add throws if a node with the same ID is already indexed.
			_nodesIndexMap.Add(weaponAmmoEntityView.ID, weaponAmmoEntityView);

			ItemCooldownTracker group = GetAmmoGroupFromEntityView(weaponAmmoEntityView.Pose);
			var ammoDescriptor = weaponAmmoEntityView.Input.itemDescriptor;

            // A descriptor new to this group is registered, and it is selected only if this node's
            // slot is currently selected.
            if (group.itemEntries.ContainsKey(ammoDescriptor)) //Already created ammo descriptor nodes list
            {
                group.itemEntries[ammoDescriptor].Add(weaponAmmoEntityView); 
            }
            else                    //Create Ammo Descriptor and add item node to its list
            {
                group.RegisterItem(ammoDescriptor);
                group.itemEntries[ammoDescriptor].Add(weaponAmmoEntityView);

                if (weaponAmmoEntityView.Pose.IsSelected())
                {
                    group.SelectItem(ammoDescriptor);
                }
            }

            ActorNode mappedAmmoNode;
            // ContainsValue scans the whole index map, so a stale representative left behind by
            // Remove is detected here and replaced.
            if (!_weaponsAmmoNodes.TryGetValue(ammoDescriptor, out mappedAmmoNode) || !_nodesIndexMap.ContainsValue(mappedAmmoNode))
			{
				_weaponsAmmoNodes[ammoDescriptor] = weaponAmmoEntityView;
			}

			var slotCallbackManager = weaponAmmoEntityView.Identity.OnSetChanged();
			slotCallbackManager.NotifyOnDataChange(OnSlotDataChanged);

			var cooldownCallbackManager = weaponAmmoEntityView.Stats;
			cooldownCallbackManager.GetFireTimingsLoaded().subscribers += OnEnergyChange;
		}
		else if (node is PlatoonNode)
		{
			_playerMoveSpeed = (node as PlatoonNode).vehicle;
		}
		else if (node is LifetimeNode)
		{
			var energybufferNode = node as LifetimeNode;
            energybufferNode.Spin.GetObservable().subscribers += OnCooldownChanged;
		}
	}
	
	public void Remove(INode node)
	{
		if (node is ActorNode)
		{
			var weaponAmmoEntityView = node as ActorNode;
			var slotDataAsINotifyPropertyChanged = weaponAmmoEntityView.Identity.OnSetChanged();
			slotDataAsINotifyPropertyChanged.StopNotifyOnDataChange(OnSlotDataChanged);

			var cooldownData = weaponAmmoEntityView.Stats;
            cooldownData.GetFireTimingsLoaded().subscribers -= OnEnergyChange;

			var descriptor = weaponAmmoEntityView.Input.itemDescriptor;
			var groupID = weaponAmmoEntityView.Pose.GetSlotIndex();
			_nodesIndexMap.Remove (weaponAmmoEntityView.ID);

			ItemCooldownTracker ammoGroup = null;
			if (_nodesPerGroup.TryGetValue (groupID, out ammoGroup))
			{
				ammoGroup.itemEntries[descriptor].UnorderredRemove(weaponAmmoEntityView);

                // Once a descriptor has no nodes left, its count is dropped and the whole tracker
                // for the slot is removed with it.
                if (ammoGroup.itemEntries[descriptor].Count == 0) //empty list for ammo
                {
                    ammoGroup.counts.Remove(descriptor);

					_nodesPerGroup.Remove(groupID);
                }
            }
		}
		else if (node is PlatoonNode)
		{
			_playerMoveSpeed = null;
		}
		else if (node is LifetimeNode)
		{
			var energybufferNode = node as LifetimeNode;
            energybufferNode.Spin.GetObservable().subscribers -= OnCooldownChanged;
        }
    }
	
	public IEngineNodeDB GetNodeDatabase()
	{
		return _enginesDB;
	}
	
	public IEngineNodeDB nodesDB
	{
		set { _enginesDB = value; }
	}
	
	private ItemCooldownTracker GetAmmoGroupFromEntityView(ChunkState slotData)
	{
		ItemCooldownTracker group = null;

		if (!_nodesPerGroup.TryGetValue(slotData.GetSlotIndex(), out group))
        {
            ItemCooldownTracker ammoGroup = new ItemCooldownTracker(slotData.weaponOwnedByMe);
            _nodesPerGroup[slotData.GetSlotIndex()] = ammoGroup;
			group = ammoGroup;
        }

		return group;
	}

	/// <summary>
	/// The first argument is used as a node ID key. The count moves by one per change and never
	/// drops below zero: 2 with previous false gives 1, and 0 with previous false stays 0.
	/// </summary>
	void OnSlotDataChanged(int weaponSlot, bool previous)
	{
		ActorNode ammoNode = _nodesIndexMap[weaponSlot];
		
		var itemDescriptor = ammoNode.Input.itemDescriptor;
		var weaponSlotIndex = ammoNode.Pose.GetSlotIndex();

        ItemCooldownTracker ammoGroup = _nodesPerGroup[weaponSlotIndex];

        var prevCounter = ammoGroup.counts[itemDescriptor];
        ammoGroup.counts[itemDescriptor] = Mathf.Max(prevCounter + (previous ? 1 : -1), 0);
		
		updateWeaponCooldownTimer(ammoGroup, weaponSlotIndex);
	}
	
	void OnFireRequested(ref int weaponSlot)
	{
		ItemCooldownTracker group;

		// TeslaRam is skipped for requests but not for fire results.
		if (_nodesPerGroup.TryGetValue(weaponSlot, out group) && group.GetCurrentItem() != null && group.GetCurrentItem().itemCategory != ItemCategory.TeslaRam)
		{
			TryFire(weaponSlot, group);
		}
	}
	
	void OnFireResult(ref int weaponSlot)
	{
		ItemCooldownTracker group;

		if (_nodesPerGroup.TryGetValue(weaponSlot, out group))
		{
			TryFire(weaponSlot, group);
		}
	}

	/// <summary>
	/// Only the first spin change after a shot applies, because TryFire resets stepCount to 0 and
	/// this method raises it. The new bonus is the cooldown step plus the old bonus scaled by the
	/// timer's remaining share, capped at max multiplier times step. For step 0.2, reset 2, 1
	/// remaining and old bonus 0.4, the result is 0.2 + 0.5 × 0.4 = 0.4, under a cap of 0.6 for max
	/// multiplier 3.
	/// </summary>
	void OnCooldownChanged(SpinSettings previous, int id)
	{
		ActorNode itemNode;
		ItemCooldownTracker group;

        if (_nodesIndexMap.TryGetValue(id, out itemNode) && _nodesPerGroup.TryGetValue(itemNode.Pose.GetSlotIndex(), out group))
        {
            var itemDescriptor = itemNode.Input.itemDescriptor;
            StepRange spinMultipliersManager;

            if (previous.GetResetTime() > 0 && group.itemStates.TryGetValue(itemDescriptor, out spinMultipliersManager) && spinMultipliersManager.stepCount == 0)
            {
				var multiplier = spinMultipliersManager.maxValue;
				var remainingRatio = spinMultipliersManager.minValue / previous.GetResetTime();
				multiplier = previous.GetCooldownStep() + remainingRatio * multiplier;
				spinMultipliersManager.minValue = previous.GetResetTime();
				var maxMultiplier = (previous.GetMaxMultiplier() * previous.GetCooldownStep());
                if(multiplier > maxMultiplier)
                {
					multiplier = maxMultiplier;
                }
				spinMultipliersManager.maxValue = multiplier;
				spinMultipliersManager.stepCount++;

				updateWeaponCooldownTimer(group, itemNode.Pose.GetSlotIndex());
            }
		}
	}
	
	/// <summary>
	/// Any stats change recomputes the full cooldown of every group, not only the group that
	/// changed.
	/// </summary>
	void OnEnergyChange(ActorStats previous, ItemDescriptor itemDescriptor)
	{
		foreach(var group in _nodesPerGroup)
        {
			updateWeaponCooldownTimer(group.Value, group.Key);
		}
	}

	/// <summary>
	/// Creates an enabled tracker when the slot has none. An existing tracker just switches to the
	/// descriptor without registering it.
	/// </summary>
	void OnItemAdded(int groupID, ItemDescriptor itemDescriptor)
	{
		ItemCooldownTracker group;

		if (!_nodesPerGroup.TryGetValue(groupID, out group))
		{
			group = new ItemCooldownTracker(true);
			group.RegisterItem(itemDescriptor);
			_nodesPerGroup.Add(groupID, group);
		}

		group.SelectItem(itemDescriptor);
		updateWeaponCooldownTimer(group, groupID);
	}

	void TryFire(int groupID, ItemCooldownTracker group)
	{
		ActorNode ammoEntityView;

		// The passed group is replaced by a fresh lookup by ID. The conditions short-circuit in
		// order, so energy is checked only once the cooldown is ready.
		if (_nodesPerGroup.TryGetValue(groupID, out group) && group.GetCurrentItem() != null
		    && _weaponsAmmoNodes.TryGetValue(group.GetCurrentItem(), out ammoEntityView)
		    && group.counts[group.GetCurrentItem()] > 0
		    && IsCooldownReady(ammoEntityView, group, groupID)
		    && HasEnoughEnergy(ammoEntityView, group))
		{
			_WeaponFireRequest.Dispatch(ref groupID);

			StepRange spinMultipliersManager = group.itemStates[group.GetCurrentItem()];
			ItemDescriptor itemDescriptor = group.GetCurrentItem();
			// chargeLevels holds the full cooldown last computed by updateWeaponCooldownTimer.
			float fullCooldown = group.chargeLevels[itemDescriptor];
			group.cooldownDurations[itemDescriptor] += fullCooldown;

			if (group.IsEnabled())
			{
				ItemEffects.StartCooldown(itemDescriptor, fullCooldown);
			}

			// Resetting stepCount lets the next spin change raise the bonus again.
			spinMultipliersManager.stepCount = 0;
		}
	}

	/// <summary>
	/// Only enabled groups are checked; other groups always pass. Chaingun cost is multiplied by
	/// the frame time, so its configured cost acts as a per-second cost.
	/// </summary>
	bool HasEnoughEnergy(ActorNode ammoEntityView, ItemCooldownTracker group)
	{
		float energyCost = ammoEntityView.Effects.GetFactor();

		if (group.IsEnabled())
		{
			if (group.GetCurrentItem().itemCategory == ItemCategory.Chaingun)
			{
				energyCost *= Time.deltaTime;
			}

			if (_playerMoveSpeed.GetValue() - energyCost < 0)
			{
				if (group.IsEnabled())
				{
					ItemEffects.ShowInsufficientEnergy(group.GetCurrentItem());
				}

				_playerMoveSpeed.MarkDepleted();

				// The sound needs a shortfall larger than 10% of the cost. Cost 50 with 40 stored
				// gives -10, below -5, so it plays; 47 stored gives -3, so it does not. It plays
				// only once, until a passing check sets _playSound again.
				if (Time.timeSinceLevelLoad >= _nextSoundTime && _playerMoveSpeed.GetValue() - energyCost < -(energyCost / 100f) * 10f)
				{
					if (_playSound)
					{
						Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517135392), Fabric.EventAction.PlaySound);
						_playSound = false;
					}

					_nextSoundTime = Time.timeSinceLevelLoad + kFireSoundDelay;
				}

				return false;
			}

			_playSound = true;
		}

		return true;
	}

	/// <summary>
	/// Ready when the remaining cooldown is 0 or less; a ready check also pushes the throttle
	/// forward.
	/// </summary>
	bool IsCooldownReady(ActorNode ammoEntityView, ItemCooldownTracker group, int groupID)
	{
		if (group.cooldownDurations[group.GetCurrentItem()] <= 0)
		{
			if (group.IsEnabled())
			{
				_nextFireTime = Time.timeSinceLevelLoad + kTimeUntilReloadKills;
			}

			return true;
		}

		if (group.IsEnabled() && Time.timeSinceLevelLoad >= _nextFireTime)
		{
			int fID = ammoEntityView.ID;
			_mWeaponFireResult.Dispatch(ref fID);
			_nextFireTime = Time.timeSinceLevelLoad + kTimeUntilReloadKills;
			return false;
		}

		return false;
	}
	
	/// <summary>
	/// For chaingun groups with a spin config, the multiplier is lerped from the initial spin
	/// cooldown toward kMinSpinCooldownMultiplier by spin progress: initial 3 at 0.5 progress gives
	/// 2. At zero progress the method returns early, so the stored full cooldown keeps its previous
	/// value.
	/// </summary>
	void updateWeaponCooldownTimer(ItemCooldownTracker ammoGroup, int groupID)
	{
		float spinMultiplier = 1f;
		SpinConfigNode spinNode;

		if (ammoGroup.GetCurrentItem() != null && ammoGroup.GetCurrentItem().itemCategory == ItemCategory.Chaingun
		    && GetNodeDatabase().QueryNodeFromGroup<SpinConfigNode>(groupID, out spinNode))
		{
			TargetSearchSettings spinningData = spinNode.weaponData.GetOutput();

			if (spinningData.elapsedSpinningPercentage == 0)
			{
				return;
			}

			IWeaponSpinStatsComponent ammoSpinDataStruct = spinNode.weaponStats;
			spinMultiplier = Mathf.Lerp(ammoSpinDataStruct.spinInitialCooldown, kMinSpinCooldownMultiplier, spinningData.elapsedSpinningPercentage);
		}

		ActorNode ammoEntityView = null;
		if ((ammoGroup.GetCurrentItem() != null) && _weaponsAmmoNodes.TryGetValue(ammoGroup.GetCurrentItem(), out ammoEntityView))
		{
			float baseFullCooldown = calcFullCooldown(ammoGroup, ammoEntityView.Stats, spinMultiplier);
			ItemDescriptor itemDescriptor = ammoGroup.GetCurrentItem();

			ammoGroup.chargeLevels[itemDescriptor] = baseFullCooldown;
			FasterList<ActorNode> slotNodes = ammoGroup.itemEntries [itemDescriptor];
			for(int i = 0; i < slotNodes.Count; i++)
			{
				// Every node of the current descriptor in this group gets the same full cooldown.
				slotNodes[i].Owner.SetScale(baseFullCooldown);
			}
		}
	}
	
	/// <summary>
	/// Fire rate is scaled by the fire timing for the item count, clamped to the array: rate 0.5
	/// with timings 1 and 0.8 and count 2 gives 0.4. Count 3 uses the last entry and count 0 the
	/// first. The result is then multiplied by one plus the spin bonus and by the spin multiplier:
	/// bonus 0.4 and multiplier 2 turn 0.4 into 1.12.
	/// </summary>
	private float calcFullCooldown(ItemCooldownTracker ammoGroup, ActorStats cooldownData, float spinMultiplier)
	{
		float fullCooldown = cooldownData.GetFireRate ();
		
		ItemDescriptor itemDescriptor = ammoGroup.GetCurrentItem();
		
		if (cooldownData.GetFireTimings() != null && ammoGroup.counts.ContainsKey(itemDescriptor)) 
		{
            int stackCount = Mathf.Min(ammoGroup.counts[itemDescriptor], cooldownData.GetFireTimings().Length);

			fullCooldown *= cooldownData.GetFireTimings () [Mathf.Max(0, stackCount - 1)];
		}
		
		var spinMultipliersManager = ammoGroup.itemStates[itemDescriptor];
		var cooldownMultiplier = (1f + spinMultipliersManager.maxValue);

		fullCooldown *= cooldownMultiplier;
		fullCooldown *= spinMultiplier;

		return fullCooldown;
	}

	const float kFireSoundDelay = 0.2f;
    const float kTimeUntilReloadKills = 0.2f;
    const float kMinSpinCooldownMultiplier = 1;
}
