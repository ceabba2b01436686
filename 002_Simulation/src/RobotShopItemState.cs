/*
 * Holds one shop item's selection state, prices, cube requirements, discount rate, community view
 * and thumbnail. The constructor starts it unselected, with no view or thumbnail. GetFinalPrice
 * adds to the base price an amount derived from the item's flags and the discount rate.
 */
using System;
using System.Collections.Generic;
using Mothership;
using UnityEngine;

sealed class RobotShopItemState
{
    private PersistedRecord shopItem;
    private bool isSelected;
    private uint basePrice;
    private Dictionary<CubeTypeID, CubeRequirement> cubeRequirements;
    private float discountRate;
    private RobotShopCommunityItemView communityView;
    private Texture2D thumbnail;

    public RobotShopItemState(PersistedRecord item)
    {
        SetShopItem(item);
        SetSelected(false);
        SetCommunityView(null);
        SetThumbnail(null);
    }

    private void SetShopItem(PersistedRecord item)
    {
        shopItem = item;
    }

    public PersistedRecord GetShopItem()
    {
        return shopItem;
    }

    public bool IsSelected()
    {
        return isSelected;
    }

    public void SetSelected(bool selected)
    {
        isSelected = selected;
    }

    public uint GetBasePrice()
    {
        return basePrice;
    }

    public void SetBasePrice(uint price)
    {
        basePrice = price;
    }

    public Dictionary<CubeTypeID, CubeRequirement> GetCubeRequirements()
    {
        return cubeRequirements;
    }

    public void SetCubeRequirements(Dictionary<CubeTypeID, CubeRequirement> requirements)
    {
        cubeRequirements = requirements;
    }

    public float GetDiscountRate()
    {
        return discountRate;
    }

    public void SetDiscountRate(float rate)
    {
        discountRate = rate;
    }

    public RobotShopCommunityItemView GetCommunityView()
    {
        return communityView;
    }

    public void SetCommunityView(RobotShopCommunityItemView view)
    {
        communityView = view;
    }

    public Texture2D GetThumbnail()
    {
        return thumbnail;
    }

    public void SetThumbnail(Texture2D texture)
    {
        thumbnail = texture;
    }

    public uint GetFinalPrice()
    {
        return GetBasePrice() + GetDiscountAmount();
    }

    private uint GetDiscountAmount()
    {
        // Math.Ceiling rounds up before conversion, so flags 10 and rate 0.25 give 2.5, which
        // becomes 3. Convert.ToUInt32 throws OverflowException when the product is below -0.5.
        return Convert.ToUInt32(Math.Ceiling((float)GetShopItem().GetFlags() * GetDiscountRate()));
    }
}
