/*
 * Public mutable record for one item slot; callers read and write its fields directly.
 */
using System.Collections.Generic;

internal sealed class ItemSlotData
{
    public uint id;
    public string displayName;
    public uint price;
    public bool isEnabled;
    public uint maxCount;

    public Svelto.DataStructures.FasterList<MovementCategory> movementCategories;
    public uint rank;
    public UniqueSlotIdentifier slotIdentifier;


    public uint version;
    public Dictionary<uint, uint> propertyValues;
    public bool isLocked;
    /// <summary>
    /// Created for each instance before either constructor body runs; movementCategories and
    /// propertyValues have no initializer and start null.
    /// </summary>
    public ControlSettings controls = new ControlSettings();

    public ItemSlotData()
    {
        slotIdentifier = new UniqueSlotIdentifier();
    }

    public ItemSlotData(uint id)
    {
        this.id = id;
        slotIdentifier = new UniqueSlotIdentifier();
    }
}
