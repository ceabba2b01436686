/*
 * Tracks activatable blocks on the cube world, keeping a count per item group (category and size)
 * and the number of groups in use, and answers whether the weapon group limit is reached. On
 * framework start it seeds every group with zero, hooks the cube add and remove events, then
 * counts blocks already present. After that, each add or remove adjusts one group count and
 * triggers a recount.
 */
using System;
using System.Collections.Generic;

using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class WeaponOrderTracker : IWaitForFrameworkInitialization
{
    /// <summary>
    /// Number of group ids with a non-zero count, rebuilt by RecountCategories.
    /// </summary>
    int _usedCategories;

    Dictionary<int, uint> _countPerGroup = new Dictionary<int, uint>();

    HashSet<Block> _activeBlocks = new HashSet<Block>();

    [Inject]
    public CubeWorld ItemRegistry { private get; set; }

    [Inject]
    public ConfigProvider Configuration { private get; set; }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        Array sizes = Enum.GetValues(typeof(ItemSize));
        Array categories = Enum.GetValues(typeof(ItemCategory));

        foreach (ItemCategory category in categories)
        {
            foreach (ItemSize size in sizes)
            {
                // Every group starts at zero so GetCount, IsCategoryFull and the increment and
                // decrement find their key; a missing key would throw KeyNotFoundException.
                _countPerGroup[EntityGroupMapper.GetGroupId(category, size)] = 0u;
            }
        }

        ItemRegistry.CubeAddedHandler += OnCubeAdded;
        // Removal applies the same non-null and activatable test as AddBlock, so only blocks that
        // were counted are uncounted.
        ItemRegistry.CubeRemovedHandler += (position, cell) =>
        {
            ItemDescriptor descriptor = cell.GetBlock().GetPersistentCubeData().itemDescriptor;

            if (descriptor != null && descriptor.isActivable)
            {
                _countPerGroup[EntityGroupMapper.GetGroupId(descriptor)]--;
                _activeBlocks.Remove(cell.GetBlock());
                RecountCategories();
            }
        };

        // Runs after the handlers are attached, so existing blocks go through the same AddBlock
        // path as new ones.
        CountExistingBlocks();
    }

    /// <summary>
    /// Distinct categories of the tracked blocks, in the hash set's enumeration order.
    /// </summary>
    public FasterList<ItemCategory> GetUsedCategories()
    {
        FasterList<ItemCategory> categories = new FasterList<ItemCategory>();

        foreach (Block block in _activeBlocks)
        {
            ItemCategory category = block.GetPersistentCubeData().itemDescriptor.itemCategory;

            if (!categories.Contains(category))
                categories.Add(category);
        }

        return categories;
    }

    public uint GetCount(ItemDescriptor item)
    {
        return _countPerGroup[EntityGroupMapper.GetGroupId(item)];
    }

    public bool IsCategoryFull(ItemDescriptor item)
    {
        // Full only for a new group: once the limit is reached, an item whose group already has
        // blocks is still allowed. E.g. with a limit of 3 and three groups in use, an item from a
        // fourth, empty group is full, but one from the three is not.
        return _usedCategories >= Services.WeaponOrder.MAX_WEAPON_CATEGORY_PER_MACHINE && _countPerGroup[EntityGroupMapper.GetGroupId(item)] == 0u;
    }

    public bool IsOverLimit()
    {
        return _usedCategories > Services.WeaponOrder.MAX_WEAPON_CATEGORY_PER_MACHINE;
    }

    void OnCubeAdded(Byte3 position, CubeCell cell)
    {
        AddBlock(cell.GetBlock());
    }

    void AddBlock(Block block)
    {
        ItemDescriptor descriptor = block.GetPersistentCubeData().itemDescriptor;

        if (descriptor != null && descriptor.isActivable)
        {
            _countPerGroup[EntityGroupMapper.GetGroupId(descriptor)]++;
            _activeBlocks.Add(block);
            RecountCategories();
        }
    }

    void CountExistingBlocks()
    {
        foreach (Block block in ItemRegistry.GetActiveBlocks())
        {
            AddBlock(block);
        }
    }

    /// <summary>
    /// Rescans every group after each change rather than adjusting the total by one.
    /// </summary>
    void RecountCategories()
    {
        _usedCategories = 0;

        foreach (KeyValuePair<int, uint> group in _countPerGroup)
        {
            if (group.Value > 0u)
                _usedCategories++;
        }
    }
}
