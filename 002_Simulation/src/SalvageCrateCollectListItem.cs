/*
 * One row of the collected list: it shows a name, an x-prefixed quantity and one rarity
 * background, and gives List.Sort its order. Quantity text is written at once when the label is
 * visible. Otherwise it is stored, and Update applies it on the first frame the label is visible.
 */
using System;
using UnityEngine;

internal sealed class SalvageCrateCollectListItem : MonoBehaviour, IComparable
{
    public UILabel cubeName;
    public UILabel cubeAmount;

    string _cubeAmount = string.Empty;

    int _rarity;

    public GameObject[] backgrounds;

    /// <summary>
    /// Set when a quantity arrives while the label is hidden; Update clears it after writing the
    /// text.
    /// </summary>
    bool _needsUpdate = false;

    /// <summary>
    /// Higher rarity values come first. Equal rarities sort names in descending order, because the
    /// other item's name is compared with this one. For example, rarity 2 comes before rarity 1,
    /// and Beta comes before Alpha.
    /// </summary>
    int IComparable.CompareTo(object objectA)
    {
        SalvageCrateCollectListItem objectB = (SalvageCrateCollectListItem)objectA;

        if (objectB._rarity == _rarity)
        {
            return objectB.cubeName.text.CompareTo(cubeName.text);
        }
        else
        {
            return objectB._rarity > _rarity ? 1 : -1;
        }
    }

    public void Awake()
    {
    }

    void Update()
    {
        if(cubeAmount.isVisible && _needsUpdate)
        {
            cubeAmount.text = _cubeAmount;
            _needsUpdate = false;
        }
    }

    public void SetName(string name)
    {
        cubeName.text = name;
    }

    public void SetQuantity(int quantity)
    {
        // For example, quantity 12 gives "x12".
        _cubeAmount = FastConcatUtility.FastConcat("x", quantity.ToString());

        if(cubeAmount.isVisible)
        {
            cubeAmount.text = _cubeAmount;
        }
        else
        {
            _needsUpdate = true;
        }        
    }

    public void SetRarity(Loot.CubeRarity rarity)
    {
        _rarity = (int)rarity;

        for (int i = 0; i < backgrounds.Length; ++i)
        {
            backgrounds[i].SetActive(false);
        }

        // The rarity's integer value must be a valid index into backgrounds; only that one
        // background is left active.
        backgrounds[(int)rarity].SetActive(true);
    }
}
