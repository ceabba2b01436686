/*
 * Holds fourteen filter, sort, search and paging values for items behind plain getters and
 * setters. A new instance starts from fixed defaults, a second constructor copies another instance
 * field by field, and Serialize writes every field to a byte array in one fixed order. The setters
 * store values as given, with no range checks and no check that a minimum stays below its maximum.
 */
using System.IO;

internal sealed class ItemFilterState
{
    /// <summary>
    /// Rank bounds are unsigned and cannot go below zero, unlike the level and price bounds, which
    /// default to -1.
    /// </summary>
    private uint _rankMinimum;

    private uint _rankMaximum;

    private int _levelMinimum;

    private int _levelMaximum;

    private bool _showEquipped;

    private ItemSortMode _sortMode;

    private int _priceMinimum;

    private int _priceMaximum;

    private string _searchText;

    private TextSearchField _searchField;

    private TextSearchMode _searchMode;

    private bool _inverseFilter;

    private bool _showOwnedOnly;

    private int _pageIndex;

    /// <summary>
    /// Defaults: both rank bounds 1; level bounds, price bounds and page index -1; sort by
    /// COMBAT_RATING; search across ALL fields in STARTS_WITH mode; search text empty rather than
    /// null; all flags false.
    /// </summary>
    public ItemFilterState()
    {
        SetRankMinimum(1u);
        SetRankMaximum(1u);
        SetLevelMinimum(-1);
        SetLevelMaximum(-1);
        SetShowEquipped(false);
        SetSortMode(ItemSortMode.COMBAT_RATING);
        SetPriceMinimum(-1);
        SetPriceMaximum(-1);
        SetSearchText(string.Empty);
        SetSearchField(TextSearchField.ALL);
        SetSearchMode(TextSearchMode.STARTS_WITH);
        SetInverseFilter(false);
        SetShowOwnedOnly(false);
        SetPageIndex(-1);
    }

    /// <summary>
    /// Copies through the getters, so other must not be null; the search string reference is
    /// shared, and strings cannot change in place.
    /// </summary>
    public ItemFilterState(ItemFilterState other)
    {
        SetRankMinimum(other.GetRankMinimum());
        SetRankMaximum(other.GetRankMaximum());
        SetLevelMinimum(other.GetLevelMinimum());
        SetLevelMaximum(other.GetLevelMaximum());
        SetShowEquipped(other.GetShowEquipped());
        SetSortMode(other.GetSortMode());
        SetPriceMinimum(other.GetPriceMinimum());
        SetPriceMaximum(other.GetPriceMaximum());
        SetSearchText(other.GetSearchText());
        SetSearchField(other.GetSearchField());
        SetSearchMode(other.GetSearchMode());
        SetInverseFilter(other.GetInverseFilter());
        SetShowOwnedOnly(other.GetShowOwnedOnly());
        SetPageIndex(other.GetPageIndex());
    }

    public uint GetRankMinimum()
    {
        return _rankMinimum;
    }

    public void SetRankMinimum(uint value)
    {
        _rankMinimum = value;
    }

    public uint GetRankMaximum()
    {
        return _rankMaximum;
    }

    public void SetRankMaximum(uint value)
    {
        _rankMaximum = value;
    }

    public int GetLevelMinimum()
    {
        return _levelMinimum;
    }

    public void SetLevelMinimum(int value)
    {
        _levelMinimum = value;
    }

    public int GetLevelMaximum()
    {
        return _levelMaximum;
    }

    public void SetLevelMaximum(int value)
    {
        _levelMaximum = value;
    }

    public bool GetShowEquipped()
    {
        return _showEquipped;
    }

    public void SetShowEquipped(bool value)
    {
        _showEquipped = value;
    }

    public ItemSortMode GetSortMode()
    {
        return _sortMode;
    }

    public void SetSortMode(ItemSortMode value)
    {
        _sortMode = value;
    }

    public int GetPriceMinimum()
    {
        return _priceMinimum;
    }

    public void SetPriceMinimum(int value)
    {
        _priceMinimum = value;
    }

    public int GetPriceMaximum()
    {
        return _priceMaximum;
    }

    public void SetPriceMaximum(int value)
    {
        _priceMaximum = value;
    }

    public string GetSearchText()
    {
        return _searchText;
    }

    public void SetSearchText(string value)
    {
        _searchText = value;
    }

    public TextSearchField GetSearchField()
    {
        return _searchField;
    }

    public void SetSearchField(TextSearchField value)
    {
        _searchField = value;
    }

    public TextSearchMode GetSearchMode()
    {
        return _searchMode;
    }

    public void SetSearchMode(TextSearchMode value)
    {
        _searchMode = value;
    }

    public bool GetInverseFilter()
    {
        return _inverseFilter;
    }

    public void SetInverseFilter(bool value)
    {
        _inverseFilter = value;
    }

    public bool GetShowOwnedOnly()
    {
        return _showOwnedOnly;
    }

    public void SetShowOwnedOnly(bool value)
    {
        _showOwnedOnly = value;
    }

    public int GetPageIndex()
    {
        return _pageIndex;
    }

    public void SetPageIndex(int value)
    {
        _pageIndex = value;
    }

    /// <summary>
    /// Writes little-endian fixed-width values: 4 bytes per uint, int and enum (cast to int), 1
    /// byte per bool, then the search text as a length-prefixed UTF-8 string. The fixed fields take
    /// 43 bytes, so a search text of "abc" (one length byte plus three) yields a 47-byte array.
    /// </summary>
    public byte[] Serialize()
    {
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream)) {
                binaryWriter.Write(GetRankMinimum());
                binaryWriter.Write(GetRankMaximum());
                binaryWriter.Write(GetLevelMinimum());
                binaryWriter.Write(GetLevelMaximum());
                binaryWriter.Write(GetShowEquipped());
                // Enums are stored by numeric value, so renumbering ItemSortMode, TextSearchField
                // or TextSearchMode changes what already written bytes mean.
                binaryWriter.Write((int)GetSortMode());
                binaryWriter.Write(GetPriceMinimum());
                binaryWriter.Write(GetPriceMaximum());
                // BinaryWriter throws ArgumentNullException here if the search text was set to
                // null.
                binaryWriter.Write(GetSearchText());
                binaryWriter.Write((int)GetSearchField());
                binaryWriter.Write((int)GetSearchMode());
                binaryWriter.Write(GetInverseFilter());
                binaryWriter.Write(GetShowOwnedOnly());
                binaryWriter.Write(GetPageIndex());
                // The array is taken while both streams are still open; a reader must consume the
                // fields in exactly this order and width.
                return memoryStream.ToArray();
            }
        }
    }
}
