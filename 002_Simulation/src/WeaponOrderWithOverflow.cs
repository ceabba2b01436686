/*
 * WeaponOrder that keeps at most MAX_WEAPON_CATEGORY_PER_MACHINE visible categories and holds any
 * extras in an overflow list, with 0 marking an empty slot. With a cap of 3, [a,b,c,d,e] becomes
 * order [a,b,c] and overflow [e,d]. The constructor moves the extras from the end, so the overflow
 * ends with the earliest one. RemoveCategory then refills a freed slot with d first.
 */
using Services;
using Svelto.DataStructures;

internal sealed class WeaponOrderWithOverflow : WeaponOrder
{
    private FasterList<int> _overflow = new FasterList<int>();

    public WeaponOrderWithOverflow(int[] order) : base(order)
    {
        if (_order.Count > WeaponOrder.MAX_WEAPON_CATEGORY_PER_MACHINE)
        {
            for (int i = _order.Count - 1; i >= WeaponOrder.MAX_WEAPON_CATEGORY_PER_MACHINE; i--)
            {
                _overflow.Add(_order[i]);
                _order.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// An empty slot is reused only when the list is already at the cap; otherwise the category is
    /// appended, and with no empty slot this happens even at the cap. Returns false when Contains
    /// already finds it.
    /// </summary>
    public bool TryAddCategory(int category)
    {
        if (!Contains(category))
        {
            int emptyIndex = _order.IndexOf(0);
            if (emptyIndex > -1 && _order.Count >= WeaponOrder.MAX_WEAPON_CATEGORY_PER_MACHINE)
            {
                _order[emptyIndex] = category;
            }
            else
            {
                _order.Add(category);
            }
            return true;
        }
        return false;
    }

    public void RemoveCategory(int category)
    {
        int index = _order.IndexOf(category);
        if (index > -1)
        {
            int replacement = 0;
            if (_overflow.Count > 0)
            {
                replacement = _overflow[_overflow.Count - 1];
                _overflow.RemoveAt(_overflow.Count - 1);
            }
            // The slot keeps its position and gets the last overflow entry, or 0 when the overflow
            // is empty, so the other categories keep their indices.
            _order[index] = replacement;
        }
        else
        {
            // A category not in the visible order is removed from the overflow if present;
            // otherwise nothing changes.
            _overflow.Remove(category);
        }
    }
}
