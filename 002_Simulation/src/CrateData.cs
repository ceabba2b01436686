/*
 * Holds one reward crate's definition: its name, category, source, stock flag, preview-image map
 * and two cube lists, guaranteed and bonus. Cubes are added one at a time through AddCube, which
 * routes each to one list. FillDropInfo later reads a cube back by a single index that covers both
 * lists. Crates are equal and hash by name alone, so two crates with different contents but the
 * same name count as one in sets and dictionaries.
 */
using System;
using System.Collections.Generic;

using Loot;

/// <summary>
/// Equality and hashing both use mLootTableName, so it must be non-null before Equals or
/// GetHashCode runs.
/// </summary>
internal sealed class CrateData : System.IEquatable<CrateData>
{
    public string mLootTableName;
    public CrateCategory mCrateCategory;
    public CrateSource mCrateSource;
    public bool HasLimitedStock;
    public Dictionary<int, string> mCratePreviewImageMap;
    /// <summary>
    /// Guaranteed cubes take indices 0 to Count-1 in the combined index that FillDropInfo uses.
    /// </summary>
    public List<Cube> Cubes = new List<Cube>();
    /// <summary>
    /// Bonus cubes follow the guaranteed ones in the combined index.
    /// </summary>
    public List<Cube> mExtraCubes = new List<Cube>();


    public CrateData(string aLootTableName, CrateCategory aCrateCategory, CrateSource aCrateSource, bool aHasLimitedStock, Dictionary<int, string> aStringForImageMap)
    {
        mLootTableName = aLootTableName;
        mCrateCategory = aCrateCategory;
        mCrateSource = aCrateSource;
        HasLimitedStock = aHasLimitedStock;
        mCratePreviewImageMap = aStringForImageMap;
    }

    public bool Equals(CrateData other)
    {
        return other != null && mLootTableName.Equals(other.mLootTableName);
    }

    public override bool Equals(object other)
    {
        return Equals(other as CrateData);
    }

    public override int GetHashCode()
    {
        return mLootTableName.GetHashCode();
    }

    /// <summary>
    /// The copy gets the same list and map objects, not new ones, so a cube added to either crate
    /// shows up in both.
    /// </summary>
    public CrateData Copy()
    {
        CrateData temp = new CrateData(mLootTableName, mCrateCategory, mCrateSource, HasLimitedStock, mCratePreviewImageMap);
        temp.Cubes = Cubes;
        temp.mExtraCubes = mExtraCubes;

        return temp;
    }

    public void AddCube(uint aMinCubeValue, uint aMaxCubeValue, CubeRarity aRarity, bool aIsExtraCube)
    {
        if (!aIsExtraCube)
        {

            Cubes.Add(new Cube(aMinCubeValue, aMaxCubeValue, aRarity));
        }
        else
        {
            mExtraCubes.Add(new Cube(aMinCubeValue, aMaxCubeValue, aRarity));
        }
    }

    public bool IsLimited()
    {
        return HasLimitedStock;
    }

    /// <summary>
    /// Each category reads its own string-table entry; Undefined and any unlisted value return the
    /// same entry.
    /// </summary>
    public static string GetCategoryName(CrateCategory category)
    {
        switch (category)
        {
            case CrateCategory.Undefined:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092755));
            case CrateCategory.Rusty:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092734));
            case CrateCategory.Bronze:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092714));
            case CrateCategory.Silver:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092695));
            case CrateCategory.Gold:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092668));
            case CrateCategory.Diamond:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092655));
            case CrateCategory.Protonium:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092629));
            default:
                return StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517092755));
        }
    }

    internal struct DropInfo
    {
        public bool IsBonus;
        public uint mValue;
        public CubeRarity mRarity;
        public uint mID;
    }


    /// <summary>
    /// Looks in Cubes first, then in mExtraCubes after subtracting Cubes.Count. For example, with 3
    /// cubes and 2 extras, index 4 reads mExtraCubes[1] and marks the drop as a bonus. An index
    /// outside both lists makes the list indexer throw.
    /// </summary>
    public void FillDropInfo(int aSelectedCube, ref DropInfo aReturnThing)
    {
        int transition = Cubes.Count;
        uint min = 0;
        uint id = 0;
        CubeRarity rare = CubeRarity.Undefined;
        bool isExtraCube = false;
        if (aSelectedCube < transition)
        {
            min = Cubes[aSelectedCube].getMin();
            id = Cubes[aSelectedCube].getID();
            rare = Cubes[aSelectedCube].getRarity();
        }
        else
        {
            int aSelectedExtraCube = aSelectedCube - transition;
            isExtraCube = true;
            min = mExtraCubes[aSelectedExtraCube].getMin();
            id = mExtraCubes[aSelectedExtraCube].getID();
            rare = mExtraCubes[aSelectedExtraCube].getRarity();
        }
        aReturnThing.IsBonus = isExtraCube;
        // The reported value is always the cube's minimum; the maximum is never read here.
        aReturnThing.mValue = min;
        aReturnThing.mRarity = rare;
        aReturnThing.mID = id;
    }
}
