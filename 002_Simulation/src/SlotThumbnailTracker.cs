/*
 * Decides when a slot thumbnail must be rebuilt and tells listeners the slot, an id and a target
 * version. Each id has two flags: one set when slot data arrives, the other set by a machine tick
 * or by slot data with a price of 0. When both flags are set, SaveSlotIfReady compares the stored
 * version from ISlotIdentifierLoader with the local one and clears both flags. RequestSlotCheck
 * reports whether the stored version lags the local one, and a mothership change always raises a
 * new version.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class SlotThumbnailTracker : IInjectionListener
{
    Dictionary<uint, bool> _cachedEntityIdentities = new Dictionary<uint, bool>();
    Dictionary<uint, bool> _cachedEntityPlayerIds = new Dictionary<uint, bool>();
    Dictionary<uint, UniqueSlotIdentifier> _entityIdentifiers = new Dictionary<uint, UniqueSlotIdentifier>();
    Dictionary<UniqueSlotIdentifier, uint> _slotVersions = new Dictionary<UniqueSlotIdentifier, uint>();
    Action<UniqueSlotIdentifier, uint, uint> _onIdentityChanged;

    public SlotThumbnailTracker()
    {
        // Starting with a no-op lets the event be raised without a null check.
        _onIdentityChanged = (a, b, c) => { };
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddSlotChangedListener(Action<UniqueSlotIdentifier, uint, uint> sub)
    {
        _onIdentityChanged += sub;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveSlotChangedListener(Action<UniqueSlotIdentifier, uint, uint> sub)
    {
        _onIdentityChanged -= sub;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        SlotStorage.AddSlotDataListener(a =>
        {
            // A price of 0 also sets the second flag, so this data alone can trigger a save.
            if (a.price == 0)
            {
                _cachedEntityPlayerIds[a.id] = true;
            }

            _cachedEntityIdentities[a.id] = true;
            _entityIdentifiers[a.id] = new UniqueSlotIdentifier(a.slotIdentifier);
            _slotVersions[a.slotIdentifier] = a.version;
            SaveSlotIfReady(a.id);
        });

        SlotEvents.AddTickListener(OnSlotTick);
        ServiceLoader.AddMothershipListener(OnMothershipChanged);
    }

    [Inject]
    internal ProfileStore SlotStorage { private get; set; }
    [Inject]
    internal GaragePurchasePresenter ItemStorage { private get; set; }
    [Inject]
    internal MachineLoadController SlotEvents { private get; set; }
    [Inject]
    internal GameTimeline Timeline { private get; set; }
    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }
    [Inject]
    internal MothershipSessionController ServiceLoader { private get; set; }

    public void RequestSlotCheck(UniqueSlotIdentifier slot, Action<UniqueSlotIdentifier, bool> callback)
    {
        var holder = new SlotHolder();
        holder.Slot = slot;
        var request = RequestFactory.Create<ISlotIdentifierLoader, SlotHolder>(holder);

        uint expectedVersion = 0;
        // An unknown slot is reported as current at once, and the request already created is never
        // executed.
        if (_slotVersions.ContainsKey(slot))
        {
            expectedVersion = _slotVersions[slot];
        }
        else
        {
            callback(slot, false);
            return;
        }

        request.SetAnswer(new ServiceAnswer<uint>(version =>
        {
            // For example, a local version of 5 with a stored version of 3 reports outdated. The
            // failure answer does nothing, so the callback is not called on failure.
            if (version < expectedVersion)
            {
                callback(slot, true);
            }
            else
            {
                callback(slot, false);
            }
        }, behaviour => { }));
        request.Execute();
    }

    void OnSlotTick(uint id)
    {
        _cachedEntityPlayerIds[id] = true;
        SaveSlotIfReady(id);
    }

    void SaveSlotIfReady(uint id)
    {
        if (!_cachedEntityPlayerIds.ContainsKey(id) || !_cachedEntityIdentities.ContainsKey(id))
        {
            return;
        }

        if (!_cachedEntityPlayerIds[id] || !_cachedEntityIdentities[id])
        {
            return;
        }

        var slot = _entityIdentifiers[id];
        var holder = new SlotHolder();
        holder.Slot = new UniqueSlotIdentifier(slot);
        var request = RequestFactory.Create<ISlotIdentifierLoader, SlotHolder>(holder);
        uint targetVersion = _slotVersions[slot];

        request.SetAnswer(new ServiceAnswer<uint>(version =>
        {
            // A stored 0, or any version below the local one, raises the change with the local
            // version; a failed query raises it with version 1.
            if (version == 0 || version < targetVersion)
            {
                _onIdentityChanged(holder.Slot, id, targetVersion);
            }
        }, behaviour =>
        {
            _onIdentityChanged(holder.Slot, id, 1);
        }));
        request.Execute();

        // The flags are cleared as soon as the query is sent, not when it answers, so the next
        // check needs a fresh pair of signals.
        _cachedEntityIdentities[id] = false;
        _cachedEntityPlayerIds[id] = false;
    }

    void OnMothershipChanged(uint id)
    {
        // The current slot must already be in _entityIdentifiers, or this lookup throws.
        var currentSlot = _entityIdentifiers[SlotStorage.GetCurrentSlot()];
        var holder = new SlotHolder();
        holder.Slot = _entityIdentifiers[id];
        var request = RequestFactory.Create<ISlotIdentifierLoader, SlotHolder>(holder);

        uint maxVersion = 0;
        if (_slotVersions.ContainsKey(currentSlot))
        {
            maxVersion = _slotVersions[currentSlot];
        }

        request.SetAnswer(new ServiceAnswer<uint>(version =>
        {
            // The new version is one past the larger of the current slot's local version and the
            // stored one: a local 4 and a stored 7 give 8.
            uint latestVersion = maxVersion > version ? maxVersion : version;
            _onIdentityChanged(holder.Slot, id, latestVersion + 1);
        }, behaviour =>
        {
            _onIdentityChanged(holder.Slot, id, 1);
        }));
        request.Execute();
    }
}
