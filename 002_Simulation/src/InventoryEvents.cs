/*
 * Event hub for item equip, item unequip and crosshair changes. Listeners are added or removed
 * through synchronized methods, and each Raise method calls every current listener with the given
 * values.
 */
using System;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;

internal sealed class InventoryEvents
{
    private Action<int, ItemDescriptor> __onItemEquipAction;
    private Action<int, ItemDescriptor> __onItemUnequipAction;
    private Action<CrosshairType> __onCrosshairChangeAction;

    /// <summary>
    /// Each delegate starts as an empty lambda, so the Raise methods never meet a null delegate,
    /// even with no listeners or after every listener has been removed.
    /// </summary>
    public InventoryEvents()
    {
        __onItemEquipAction = (x, y) => { };
        __onItemUnequipAction = (x, y) => { };
        __onCrosshairChangeAction = (x) => { };
    }

    /// <summary>
    /// Synchronized locks on this instance for the add and remove methods only; the Raise methods
    /// take no lock. Removing a callback that was never added leaves the delegate unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddItemAddedListener(Action<int, ItemDescriptor> callback)
    {
        __onItemEquipAction += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveItemAddedListener(Action<int, ItemDescriptor> callback)
    {
        __onItemEquipAction -= callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddItemRemovedListener(Action<int, ItemDescriptor> callback)
    {
        __onItemUnequipAction += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveItemRemovedListener(Action<int, ItemDescriptor> callback)
    {
        __onItemUnequipAction -= callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCrosshairListener(Action<CrosshairType> callback)
    {
        __onCrosshairChangeAction += callback;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCrosshairListener(Action<CrosshairType> callback)
    {
        __onCrosshairChangeAction -= callback;
    }

    public void RaiseItemAdded(int index, ItemDescriptor descriptor)
    {
        __onItemEquipAction(index, descriptor);
    }

    public void RaiseItemRemoved(int index, ItemDescriptor descriptor)
    {
        __onItemUnequipAction(index, descriptor);
    }

    public void RaiseCrosshairChanged(CrosshairType type)
    {
        __onCrosshairChangeAction(type);
    }
}
