namespace Mothership
{
	internal sealed partial class RobotShopFilterView
	{
		internal void UpdateSortByFilterStrings()
		{
			_popupList.items.Clear();

			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SORT_COMBAT_RATING));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SORT_COSMETIC_RATING));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SORT_ADDED));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SORT_CPU));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SORT_MOST_BOUGHT));

			_popupList.value = _popupList.items[0];
		}

		internal void UpdateMovementTypeFilterStrings()
		{
			_popupList.items.Clear();

			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_WHEEL));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_HOVER));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_SKIS));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_TANKTRACKS));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_MECH_LEGS));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_INSECT_LEGS));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_WING));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_ROTORS));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_HELIUM));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MOVEMENT_SPRINTER_LEGS));

			_popupList.value = _popupList.items[0];
		}

		internal void UpdateWeaponTypeFilterStrings()
		{
			_popupList.items.Clear();

			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_LASER_CANNON));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_PLASMA_CANNON));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_RAIL_GUN));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_NANO_BEAM));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_TESLA_RAM));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_AEROFLAK));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_ROCKET_LAUNCHER));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_SEEKER));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_ION));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_WEAPON_CHAINGUN));

			_popupList.value = _popupList.items[0];
		}

		internal void UpdateSearchFieldFilterStrings()
		{
			_popupList.items.Clear();

			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SEARCH_FIELD_ALL));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SEARCH_FIELD_PLAYER));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SEARCH_FIELD_NAME));

			_popupList.value = _popupList.items[0];
		}

		internal void UpdateSearchModeFilterStrings()
		{
			_popupList.items.Clear();

			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SEARCH_MODE_CONTAINS));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SEARCH_MODE_STARTS_WITH));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SEARCH_MODE_ENDS_WITH));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_SEARCH_MODE_EXACT));

			_popupList.value = _popupList.items[0];
		}
	}
}
