/*
 * Tracks per-item cooldown, charge, count and state data in parallel dictionaries keyed by item
 * descriptor, plus which item is currently selected. Switching items stamps the old one's deselect
 * time and shortens the new one's stored cooldown duration by the time it spent deselected.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class ItemCooldownTracker
{
	private bool _isEnabled;
	private ItemDescriptor _currentItem;
	public Dictionary<ItemDescriptor, float> currentCooldowns = new Dictionary<ItemDescriptor, float>(48);
	public Dictionary<ItemDescriptor, float> chargeLevels = new Dictionary<ItemDescriptor, float>(48);
	public Dictionary<ItemDescriptor, float> cooldownDurations = new Dictionary<ItemDescriptor, float>(48);
	public Dictionary<ItemDescriptor, float> lastDeselectTime = new Dictionary<ItemDescriptor, float>(48);
	public Dictionary<ItemDescriptor, int> counts = new Dictionary<ItemDescriptor, int>(48);
	public Dictionary<ItemDescriptor, FasterList<ActorNode>> itemEntries = new Dictionary<ItemDescriptor, FasterList<ActorNode>>();
	public Dictionary<ItemDescriptor, StepRange> itemStates = new Dictionary<ItemDescriptor, StepRange>();

	public ItemCooldownTracker(bool isEnabled) 
	{
		SetEnabled(isEnabled);
	}

	public ItemDescriptor GetCurrentItem()
	{
		return _currentItem;
	}

	public void RegisterItem(ItemDescriptor itemDescriptor)
	{
		// Registering the same item twice throws here on Add, before any dictionary is changed.
		counts.Add(itemDescriptor, 0);
		itemEntries.Add(itemDescriptor, new FasterList<ActorNode>());
		cooldownDurations[itemDescriptor] = 0;
		currentCooldowns[itemDescriptor] = 0;
		chargeLevels[itemDescriptor] = 0;
		lastDeselectTime[itemDescriptor] = 0;
		itemStates.Add (itemDescriptor, new StepRange ());
	}
	public void SelectItem(ItemDescriptor newItem)
	{
		if (_currentItem != null)
			lastDeselectTime [_currentItem] = Time.realtimeSinceStartup;
		
		_currentItem = newItem;
		float deselectTime;
		float cooldown;

		float remaining;
		// A deselect time of zero, the registration default, means the item was never deselected,
		// so its duration is left alone.
		if (lastDeselectTime.TryGetValue(newItem, out deselectTime) && deselectTime > 0 &&
            cooldownDurations.TryGetValue(newItem, out cooldown))
		{
			remaining = cooldown - (Time.realtimeSinceStartup - deselectTime);
			// For a 10 s cooldown deselected at 100 s and reselected at 104 s, the stored duration
			// becomes 6; past 110 s it clamps to 0.
			cooldownDurations[newItem] = remaining > 0 ? remaining : 0;
		}
	}

	public bool IsEnabled()
	{
		return _isEnabled;
	}

	private void SetEnabled(bool isEnabled)
	{
		_isEnabled = isEnabled;
	}
}
