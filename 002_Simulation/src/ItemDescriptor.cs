/*
 * Defines a base item key that is compared by value. Two descriptors are equal when both their
 * category and size match, whatever their concrete subclass is. The == operator holds that rule,
 * and Equals(object), the IEquatable member and the IEqualityComparer member all route to it.
 * Dictionaries and sets keyed by descriptors therefore treat matching pairs as one key.
 */
using System;
using System.Collections.Generic;

public abstract class ItemDescriptor : IEqualityComparer<ItemDescriptor>, IEquatable<ItemDescriptor>
{
    private ItemCategory _itemCategory;

    private ItemSize _itemSize;

    public abstract bool isActivable { get; }

    public ItemDescriptor(ItemCategory cat, ItemSize itemSize)
    {
        _itemCategory = cat;
        _itemSize = itemSize;
    }

    bool IEquatable<ItemDescriptor>.Equals(ItemDescriptor other)
    {
        return Equals((object)other);
    }

    public ItemCategory itemCategory
    {
        get
        {
            return _itemCategory;
        }
        set
        {
            _itemCategory = value;
        }
    }

    public ItemSize itemSize
    {
        get
        {
            return _itemSize;
        }
        set
        {
            _itemSize = value;
        }
    }

    /// <summary>
    /// x must not be null, because Equals is called on it.
    /// </summary>
    public bool Equals(ItemDescriptor x, ItemDescriptor y)
    {
        return x.Equals((object)y);
    }

    public int GetHashCode(ItemDescriptor obj)
    {
        return obj.GetHashCode();
    }

    /// <summary>
    /// An object that is not a descriptor becomes null through the as cast, so it compares unequal
    /// to this descriptor.
    /// </summary>
    public override bool Equals(object obj)
    {
        return this == obj as ItemDescriptor;
    }

    public override int GetHashCode()
    {
        return EntityGroupMapper.GetGroupId(this);
    }

    /// <summary>
    /// The same reference is equal, including when both sides are null. Exactly one null side is
    /// unequal. Otherwise only category and size are compared, so two different subclasses that
    /// share the same pair are equal.
    /// </summary>
    public static bool operator ==(ItemDescriptor left, ItemDescriptor right)
    {
        bool flag = object.ReferenceEquals(left, right);
        bool result;
        if (flag)
        {
            result = true;
        }
        else
        {
            bool flag2 = (object)left == null || (object)right == null;
            if (flag2)
            {
                result = false;
            }
            else
            {
                result = (left.itemCategory == right.itemCategory && left.itemSize == right.itemSize);
            }
        }
        return result;
    }

    public static bool operator !=(ItemDescriptor left, ItemDescriptor right)
    {
        return !(left == right);
    }
}
