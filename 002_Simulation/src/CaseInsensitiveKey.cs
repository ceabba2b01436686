/*
 * Dictionary key that pairs a string with a ChatColourKey category and ignores letter case:
 * ("Red", c) and ("RED", c) are equal and hash alike.
 */
using System;

internal struct CaseInsensitiveKey
{
    public readonly string Key;
    public readonly ChatColourKey Category;

    public CaseInsensitiveKey(string key, ChatColourKey category)
    {
        // The key is stored lowercased, and a null key throws here.
        Key = key.ToLower();
        Category = category;
    }

    public override int GetHashCode()
    {
        return StringComparer.OrdinalIgnoreCase.GetHashCode(Key) ^ Category.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (!(obj is CaseInsensitiveKey))
            return false;

        CaseInsensitiveKey other = (CaseInsensitiveKey)obj;
        return Category == other.Category && Key.Equals(other.Key, StringComparison.OrdinalIgnoreCase);
    }
}
