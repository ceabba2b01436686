/*
 * Keeps a saved order of item ids and applies it to item slot data before passing the ordered
 * items to GarageSlotsLogic. Refresh copies the source items and orders them, either by ascending
 * id when no order is saved (which also seeds the saved order) or by the saved ids, then stores
 * the loadouts. MoveUp and MoveDown shift one entry in both selectedIds and items and push the new
 * order to storage. Listeners added through AddChangedListener run after each move and when unseen
 * items are appended to the order. MoveItem relies on an id and its item sitting at the same index
 * in both lists.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;

/// <summary>
/// Pairs a cube type id with a selected flag.
/// </summary>
internal sealed class CubeTypeSlot
{
    public CubeTypeID CubeType;

    public bool IsSelected;
}

internal sealed class OrderedSelection
{
    /// <summary>
    /// Orders slot data by ascending id; ApplyOrder uses it only when no order is saved yet.
    /// </summary>
    private sealed class ItemOrderComparer : IComparer<ItemSlotData>
    {
        public int Compare(ItemSlotData a, ItemSlotData b)
        {
            if (a.id < b.id)
            {
                return -1;
            }
            if (a.id > b.id)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check even after every
    /// listener is removed.
    /// </summary>
    private Action onChanged = delegate()
    {
    };

    public void AddChangedListener(Action listener)
    {
        this.onChanged += listener;
    }

    public void RemoveChangedListener(Action listener)
    {
        this.onChanged -= listener;
    }

    [Svelto.IoC.Inject]
    public GarageSlotsLogic Storage
    {
        private get
        {
            return this.storage;
        }

        set
        {
            this.storage = value;
        }
    }

    public FasterList<int> GetSelectedIds()
    {
        return this.selectedIds;
    }

    /// <summary>
    /// Copies the ids, so later changes to the caller's list do not alter the saved order.
    /// </summary>
    public void SetSelectedIds(FasterList<int> ids)
    {
        this.selectedIds.Clear();
        this.selectedIds.AddRange(ids);
    }

    /// <summary>
    /// Storage must already be injected; the loadouts it receives are the items in their final
    /// order for this weapon slot and type.
    /// </summary>
    public void Refresh(Dictionary<int, ItemSlotData> sourceCubes, uint targetWeaponSlot, uint weaponType)
    {
        this.items.Clear();
        this.items.AddRange(sourceCubes.Values);
        this.ApplyOrder(this.items);
        this.Storage.SetLoadouts(this.items, targetWeaponSlot, weaponType);
    }

    /// <summary>
    /// Rebuilds the saved order from a copy, dropping every occurrence of targetCube; the items
    /// list is left as it is.
    /// </summary>
    public void Deselect(uint targetCube)
    {
        FasterList<int> previousIds = new FasterList<int>(this.selectedIds);
        this.selectedIds.Clear();
        for (int i = 0; i < previousIds.Count; i++)
        {
            if (previousIds[i] != targetCube)
            {
                this.selectedIds.Add(previousIds[i]);
            }
        }
    }

    /// <summary>
    /// IndexOf returns Count for an unknown id, which fails the num &lt; Count check; index 0 gives
    /// -1 and is skipped. Example: ids [5,7,9], MoveUp(7) moves index 1 to 0, giving [7,5,9].
    /// </summary>
    public void MoveUp(uint targetCube)
    {
        int num = this.IndexOf(targetCube);
        int num2 = num - 1;
        if (num2 >= 0 && num < this.selectedIds.Count)
        {
            this.MoveItem(targetCube, num, num2);
        }
    }

    public void MoveDown(uint targetCube)
    {
        int num = this.IndexOf(targetCube);
        int num2 = num + 1;
        // The last entry cannot move down because index+1 reaches items.Count; an unknown id gives
        // index Count, which also fails this check while both lists have the same length.
        if (num2 < this.items.Count)
        {
            this.MoveItem(targetCube, num, num2);
        }
    }

    private void ApplyOrder(FasterList<ItemSlotData> list)
    {
        // The first Refresh with no saved order fixes the default ascending-id order as the saved
        // one; later refreshes follow it.
        if (this.selectedIds.Count == 0)
        {
            list.Sort(this.comparer);
            for (int i = 0; i < list.Count; i++)
            {
                this.selectedIds.Add((int)list[i].id);
            }
            return;
        }
        this.ReorderBySelection(list);
    }

    /// <summary>
    /// Rebuilds list in saved-id order by pulling each match out of a copy. Saved ids with no item
    /// are dropped, and items missing from the saved order are appended at the end with their ids
    /// added.
    /// </summary>
    private void ReorderBySelection(FasterList<ItemSlotData> list)
    {
        FasterList<ItemSlotData> remaining = new FasterList<ItemSlotData>(list);
        list.Clear();
        FasterList<int> missingIndices = new FasterList<int>();
        for (int i = 0; i < this.selectedIds.Count; i++)
        {
            bool flag = false;
            int j = 0;
            while (j < remaining.Count)
            {
                if ((long)((ulong)remaining[j].id) == this.selectedIds[i])
                {
                    list.Add(remaining[j]);
                    // Removal does not keep order, which is acceptable because remaining is
                    // scanned in full for every saved id.
                    remaining.UnorderredRemoveAt(j);
                    flag = true;
                    break;
                }
                j++;
            }
            if (!flag)
            {
                missingIndices.Add(i);
            }
        }
        if (missingIndices.Count > 0)
        {
            // Removes from the highest index down so each removal leaves the indices still to be
            // removed unchanged; missing [1,3] on [a,b,c,d] leaves [a,c].
            for (int i = missingIndices.Count - 1; i >= 0; i--)
            {
                this.selectedIds.RemoveAt(missingIndices[i]);
            }
        }
        if (remaining.Count > 0)
        {
            for (int k = 0; k < remaining.Count; k++)
            {
                // Appends to the items field rather than to list; Refresh passes items itself, so
                // the leftovers land after the ordered entries.
                this.items.Add(remaining[k]);
                this.selectedIds.Add((int)remaining[k].id);
            }
            // Listeners are told only when the saved order grew.
            this.onChanged();
        }
    }

    /// <summary>
    /// Removes the entry at fromIndex from both lists and re-inserts it at toIndex, then commits.
    /// Example: ids [5,7,9], MoveDown(7): from 1 to 2; after removal Count is 2, so 7 is appended,
    /// giving [5,9,7].
    /// </summary>
    private void MoveItem(uint targetCube, int fromIndex, int toIndex)
    {
        ItemSlotData item = this.items[fromIndex];
        this.selectedIds.RemoveAt(fromIndex);
        this.items.RemoveAt(fromIndex);
        // Insert at Count would be an append, so this branch uses Add for that case.
        if (toIndex == this.selectedIds.Count)
        {
            this.selectedIds.Add((int)targetCube);
            this.items.Add(item);
        }
        else
        {
            this.selectedIds.Insert(toIndex, (int)targetCube);
            this.items.Insert(toIndex, item);
        }
        this.CommitOrder(targetCube);
    }

    /// <summary>
    /// Returns selectedIds.Count, not -1, when the id is absent; callers bound-check against that
    /// value.
    /// </summary>
    private int IndexOf(uint targetCube)
    {
        int i = 0;
        for (; i < this.selectedIds.Count; i++)
        {
            if (this.selectedIds[i] == (int)targetCube)
            {
                return i;
            }
        }
        return i;
    }

    private void CommitOrder(uint targetCube)
    {
        // Storage is updated before listeners run.
        this.Storage.UpdateLoadouts(this.items, targetCube);
        this.onChanged();
    }

    /// <summary>
    /// Saved order of ids, index-aligned with items after each Refresh and move.
    /// </summary>
    private FasterList<int> selectedIds = new FasterList<int>();

    private FasterList<ItemSlotData> items = new FasterList<ItemSlotData>();

    private OrderedSelection.ItemOrderComparer comparer = new OrderedSelection.ItemOrderComparer();

    private GarageSlotsLogic storage;
}
