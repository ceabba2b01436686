/*
 * Stores the fixed stats of one buildable item. The constructor pushes every argument through a
 * private setter, so nothing can change a value after construction, and callers read the values
 * through the public getters. The property dictionary is exposed only through a read-only
 * dictionary type. An item descriptor is picked from the category and size: module categories get
 * a BaseModule, other categories get a generic descriptor.
 */
using System.Collections.Generic;

internal sealed class BuildableItemData
{
    /// <summary>
    /// Category and size are set before the descriptor branch at the end, because that branch reads
    /// GetCategory and GetSize. Moving SetSize below the branch would build every descriptor with a
    /// default size.
    /// </summary>
    public BuildableItemData(uint itemId, int itemWidth, int itemHeight, ItemCategory itemCategory, uint itemMass, bool itemIsLocked, uint itemDurability, bool itemIsHidden, bool itemIsPowered, uint itemCost, System.Collections.Generic.Dictionary<string, object> itemProperties, string itemLabel, bool 
    itemIsDefault, ItemSize itemSize, int itemSlots, bool itemIsBuildable, uint itemLevel, BuildVisibility itemVisibility, bool itemIsRevealed)
    {
        SetId(itemId);
        SetWidth(itemWidth);
        SetHeight(itemHeight);
        SetCategory(itemCategory);
        SetMass(itemMass);
        SetIsLocked(itemIsLocked);
        SetIsBuildable(itemIsBuildable);
        SetDurability(itemDurability);
        SetIsHidden(itemIsHidden);
        SetIsPowered(itemIsPowered);
        SetCost(itemCost);
        SetSlots(itemSlots);
        SetLevel(itemLevel);
        SetVisibility(itemVisibility);
        SetIsRevealed(itemIsRevealed);
        // A null properties argument leaves the field null, so GetProperties returns null for that
        // item rather than an empty dictionary.
        if ((object)itemProperties != null)
        {
            SetProperties(new Svelto.DataStructures.ReadOnlyDictionary<string, object>(itemProperties));
        }

        SetLabel(itemLabel);
        SetIsDefault(itemIsDefault);
        // SetSize has to run before the descriptor is chosen below, since both descriptor
        // constructors receive GetSize.
        SetSize(itemSize);
        // Shield, cloak, teleport, energy and EMP categories all get a BaseModule. Any other
        // non-zero category gets a GenericItemDescriptor. A category whose value is 0 gets no
        // descriptor, so GetDescriptor returns null for it.
        if (GetCategory() == ItemCategory.ShieldModule || GetCategory() == ItemCategory.CloakModule || GetCategory() == ItemCategory.TeleportModule || GetCategory() == ItemCategory.EnergyModule || 
        GetCategory() == ItemCategory.EmpModule)
        {
            SetDescriptor(new BaseModule(GetCategory(), GetSize()));
        }
        else if (GetCategory() != 0)
        {
            SetDescriptor(new GenericItemDescriptor(GetCategory(), GetSize()));
        }
    }

    public uint GetId()
    {
        return id;
    }

    private void SetId(uint value)
    {
        id = value;
    }

    public int GetWidth()
    {
        return width;
    }

    private void SetWidth(int value)
    {
        width = value;
    }

    public int GetHeight()
    {
        return height;
    }

    private void SetHeight(int value)
    {
        height = value;
    }

    public uint GetCost()
    {
        return cost;
    }

    private void SetCost(uint value)
    {
        cost = value;
    }

    public ItemCategory GetCategory()
    {
        return category;
    }

    private void SetCategory(ItemCategory value)
    {
        category = value;
    }

    public uint GetMass()
    {
        return mass;
    }

    private void SetMass(uint value)
    {
        mass = value;
    }

    public bool GetIsLocked()
    {
        return isLocked;
    }

    private void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public bool GetIsBuildable()
    {
        return isBuildable;
    }

    private void SetIsBuildable(bool value)
    {
        isBuildable = value;
    }

    public uint GetDurability()
    {
        return durability;
    }

    private void SetDurability(uint value)
    {
        durability = value;
    }

    public bool GetIsHidden()
    {
        return isHidden;
    }

    private void SetIsHidden(bool value)
    {
        isHidden = value;
    }

    public bool GetIsPowered()
    {
        return isPowered;
    }

    private void SetIsPowered(bool value)
    {
        isPowered = value;
    }

    public string GetLabel()
    {
        return label;
    }

    private void SetLabel(string value)
    {
        label = value;
    }

    /// <summary>
    /// Returns null when the constructor received no property dictionary.
    /// </summary>
    public Svelto.DataStructures.ReadOnlyDictionary<string, object> GetProperties()
    {
        return properties;
    }

    private void SetProperties(Svelto.DataStructures.ReadOnlyDictionary<string, object> value)
    {
        properties = value;
    }

    public bool GetIsDefault()
    {
        return isDefault;
    }

    private void SetIsDefault(bool value)
    {
        isDefault = value;
    }

    /// <summary>
    /// Null when the category value is 0, because the constructor then assigns no descriptor.
    /// </summary>
    public ItemDescriptor GetDescriptor()
    {
        return descriptor;
    }

    private void SetDescriptor(ItemDescriptor value)
    {
        descriptor = value;
    }

    public ItemSize GetSize()
    {
        return size;
    }

    private void SetSize(ItemSize value)
    {
        size = value;
    }

    public int GetSlots()
    {
        return slots;
    }

    private void SetSlots(int value)
    {
        slots = value;
    }

    public uint GetLevel()
    {
        return level;
    }

    private void SetLevel(uint value)
    {
        level = value;
    }

    public BuildVisibility GetVisibility()
    {
        return visibility;
    }

    private void SetVisibility(BuildVisibility value)
    {
        visibility = value;
    }

    public bool GetIsRevealed()
    {
        return isRevealed;
    }

    private void SetIsRevealed(bool value)
    {
        isRevealed = value;
    }

    /// <summary>
    /// Each field is written only by its private setter, and each setter is called only from the
    /// constructor.
    /// </summary>
    private uint id;
    private int width;
    private int height;
    private uint cost;
    private ItemCategory category;
    private uint mass;
    private bool isLocked;
    private bool isBuildable;
    private uint durability;
    private bool isHidden;
    private bool isPowered;
    private string label;
    private Svelto.DataStructures.ReadOnlyDictionary<string, object> properties;
    private bool isDefault;
    private ItemDescriptor descriptor;
    private ItemSize size;
    private int slots;
    private uint level;
    private BuildVisibility visibility;
    private bool isRevealed;
}
