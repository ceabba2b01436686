using System;
using System.Collections.Generic;

internal sealed class ItemCooldownService
{
    readonly Dictionary<ItemCategory, bool> _ready = new Dictionary<ItemCategory, bool>();
    readonly Dictionary<ItemCategory, float> _cooldownTimes = new Dictionary<ItemCategory, float>();
    readonly HashSet<ItemCategory> _recharging = new HashSet<ItemCategory>();

    public event Action<ItemDescriptor, float> onCooldownStarted = delegate { };
    public event Action<ItemDescriptor> onInsufficientEnergy = delegate { };

    public void SetReady(ItemCategory category, bool ready)
    {
        _ready[category] = ready;
    }

    public void SetCooldownTime(ItemCategory category, float time)
    {
        _cooldownTimes[category] = time;
    }

    public void StartRecharge(ItemCategory category)
    {
        _recharging.Add(category);
        _ready[category] = false;
    }

    public void CompleteRecharge(ItemCategory category)
    {
        _recharging.Remove(category);
        _ready[category] = true;
    }

    public void StartCooldown(ItemDescriptor item, float cooldown)
    {
        onCooldownStarted(item, cooldown);
    }

    public void ShowInsufficientEnergy(ItemDescriptor item)
    {
        onInsufficientEnergy(item);
    }
}
