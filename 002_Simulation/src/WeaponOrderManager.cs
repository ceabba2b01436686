/*
 * Keeps the weapon order of the loaded machine in step with the garage. A machine tick loads its
 * movement settings behind a loading screen and takes their weapon order. Equipping or removing
 * activable blocks adds or drops their categories, and the reorder buttons rebuild the order from
 * scratch. p_isItemEquipped records whether any order entry is positive and decides how a new
 * category is announced. Listeners are registered on injection and removed when the framework is
 * destroyed.
 */
using System;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

sealed class WeaponOrderManager : IWaitForFrameworkDestruction, IInjectionListener
{
    void IInjectionListener.OnDependenciesInjected()
    {
        SlotEvents.AddTickListener(_OnMachineLoaded);
        ReorderService.AddButtonsListener(_OnWeaponButtonClicked);
        ReorderService.AddDeleteListener(_ReorderWeapons);
        ItemService.AddCubeAddedListener(_HandleItemEquipped);
        ItemService.AddCubeRemovedListener(_HandleItemRemoved);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        SlotEvents.RemoveTickListener(_OnMachineLoaded);
        ReorderService.RemoveButtonsListener(_OnWeaponButtonClicked);
        ReorderService.RemoveDeleteListener(_ReorderWeapons);
        ItemService.RemoveCubeAddedListener(_HandleItemEquipped);
        ItemService.RemoveCubeRemovedListener(_HandleItemRemoved);
    }

    public WeaponOrderWithOverflow GetWeaponList()
    {
        return _weaponOrders;
    }

    /// <summary>
    /// The same looked-up string serves as the key for showing and for hiding the loading screen.
    /// </summary>
    void _OnMachineLoaded(uint machineId)
    {
        Timeline.ShowLoadingScreen(ObfuscatedStrings.GetString(1517047624), false);
        IServiceRequest request = RequestFactory.Create<LoadMachineMovementRequest, uint?>(machineId).SetAnswer(new ServiceAnswer<MachineMovementContext>(context =>
        {
            Timeline.HideLoadingScreen(ObfuscatedStrings.GetString(1517047624));
            _weaponOrders = context.movementSettings;
            _whenWeaponCountIsUpdated();
        }, _OnLoadFailed));
        request.Execute();
    }

    /// <summary>
    /// The screen is hidden before the error appears, and closing the error shows the screen again
    /// with the same key.
    /// </summary>
    void _OnLoadFailed(ServiceBehaviour behaviour)
    {
        Timeline.HideLoadingScreen(ObfuscatedStrings.GetString(1517047624));
        ErrorReporter2.ShowError(behaviour, _OnErrorClosed);
    }

    void _HandleItemEquipped(Block block)
    {
        PersistentCubeData cubeData = block.GetPersistentCubeData();
        ItemDescriptor itemDescriptor = cubeData.itemDescriptor;
        if (itemDescriptor != null && itemDescriptor.isActivable)
        {
            int category = EntityGroupMapper.GetItemCategory(itemDescriptor);
            // Only a category not already in the order is announced: SelectSlot when a weapon is
            // already equipped, OnSlotChanged for the first one.
            if (!_weaponOrders.Contains(itemDescriptor))
            {
                if (p_isItemEquipped)
                {
                    ReorderService.SelectSlot(category);
                }
                else
                {
                    ReorderService.OnSlotChanged(category);
                }
            }

            // TryAddCategory also runs for a category that is already known, and the flag is set
            // directly without a rescan.
            _weaponOrders.TryAddCategory(category);
            p_isItemEquipped = true;
        }
    }

    void _HandleItemRemoved(Block block)
    {
        PersistentCubeData cubeData = block.GetPersistentCubeData();
        ItemDescriptor item = cubeData.itemDescriptor;
        if (item != null && item.isActivable)
        {
            uint count = DataSource.GetCount(item);
            // A category is dropped only when DataSource counts no remaining copies of that item.
            if (count == 0)
            {
                int category = EntityGroupMapper.GetItemCategory(item);
                _weaponOrders.RemoveCategory(category);
                _whenWeaponCountIsUpdated();
            }
        }
    }

    void _OnWeaponButtonClicked(WeaponReorderButton[] buttonDatas)
    {
        // The order is rebuilt from the buttons in array order, skipping disabled ones, and only
        // then is the garage told it changed.
        _weaponOrders.Clear();

        for (int i = 0; i < buttonDatas.Length; ++i)
        {
            WeaponReorderButton current = buttonDatas[i];
            if (current.buttonState != WeaponReorderButton.State.Disabled)
            {
                int shipItemDescriptorKey = current.itemDescriptorKey;
                _weaponOrders.TryAddCategory(shipItemDescriptorKey);
            }
        }

        ServiceHub.OnGarageChanged();
    }

    void _ReorderWeapons(int slotOffsetIndex)
    {
        // An offset of 0 deletes nothing.
        if (slotOffsetIndex == 0)
        {
            return;
        }

        ItemService.DestroyActivableCubes(slotOffsetIndex);
    }

    void _whenWeaponCountIsUpdated()
    {
        // Scans the first Count() entries of _order and stops at the first positive one; if every
        // entry is zero, or there are none, the flag stays false.
        for (int i = 0; i < _weaponOrders.Count(); i++)
        {
            if (_weaponOrders._order[i] > 0)
            {
                p_isItemEquipped = true;
                return;
            }
        }
        p_isItemEquipped = false;
    }

    void _OnErrorClosed()
    {
        Timeline.ShowLoadingScreen(ObfuscatedStrings.GetString(1517047624), false);
    }

    [Inject]
    internal WeaponReorderPresenter ReorderService { private get; set; }
    [Inject]
    internal BlockPool ItemService { private get; set; }
    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }
    [Inject]
    internal MachineLoadController SlotEvents { private get; set; }
    [Inject]
    internal MothershipSessionController ServiceHub { private get; set; }
    [Inject]
    internal WeaponOrderTracker DataSource { private get; set; }
    [Inject]
    internal LoadingIndicator Timeline { private get; set; }

    bool p_isItemEquipped;

    WeaponOrderWithOverflow _weaponOrders;
}
