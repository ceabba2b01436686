/*
 * Turns an NGUI popup list into a shop filter: each Set*Filter call stores the callback, refills
 * the list with localized option strings and selects the first, "any" entry. When the player picks
 * an entry, OnChange reports that entry's index to the callback, but only if it differs from the
 * last reported index. GetValue returns that last reported index, and Reset sets it back to 0.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Globalization;

namespace Mothership
{
	internal sealed partial class RobotShopFilterView : MonoBehaviour 
	{
		/// <summary>
		/// The invariant culture keeps "." as the decimal separator in CPU labels, whatever the
		/// player's locale.
		/// </summary>
		public static readonly CultureInfo COST_CULTURE_INFO = CultureInfo.InvariantCulture;

		/// <summary>
		/// Holds the index last reported to the callback. It starts at 0, so picking the first
		/// entry reports nothing until another entry has been chosen.
		/// </summary>
		private uint _prevIndex = 0;

		private UIPopupList _popupList;
		/// <summary>
		/// All Set*Filter methods share this one callback, so the last call wins.
		/// </summary>
		private Action<uint> _onFilterUpdated;
		
		private void Awake()
		{
			_popupList = GetComponent<UIPopupList>();
			if(_popupList != null)
			{
				EventDelegate.Add(_popupList.onChange, OnChange);
			}
		}

		internal void SetSortByFilter(Action<uint> a)
		{
			_onFilterUpdated = a;
			UpdateSortByFilterStrings();	
		}

		internal void SetMovementTypeFilter(Action<uint> a)
		{
			_onFilterUpdated = a;
			UpdateMovementTypeFilterStrings();
		}
		
		internal void SetWeaponTypeFilter(Action<uint> a)
		{
			_onFilterUpdated = a;
			UpdateWeaponTypeFilterStrings();
		}

		internal void SetCpuFilter(List<RobotShopItemData> a, Action<uint> b)
		{
			_onFilterUpdated = b;
			UpdateCpuFilterStrings(a);
		}

		/// <summary>
		/// Builds range labels from consecutive items: each entry runs from the previous item's
		/// formatted CPU to this item's, and the first starts at "0". The loop stops before the
		/// last item, so CPU values 500, 1500 and 2000000 give "any", 0–500 and 500–1.50 with the
		/// thousand suffix. An empty or one-item list leaves only "any".
		/// </summary>
		internal void UpdateCpuFilterStrings(List<RobotShopItemData> a)
		{
			_popupList.items.Clear();

			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_ANY_VALUE));

			string prev_value_string = "0";
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < a.Count - 1; i++)
			{
				RobotShopItemData def = a[i];
				sb.Length = 0;
				// Values of a million or more are divided and shown with two decimals plus the
				// million suffix, so 2500000 becomes 2.50. Thousands are handled the same way.
				if (1000000 <= def.GetCpuAdded())
				{
					sb.AppendFormat("{0}{1}", (def.GetCpuAdded() / 1000000.00).ToString("0.00", COST_CULTURE_INFO), StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MILLION)); 
				}
				else if (1000 <= def.GetCpuAdded())
				{
					sb.AppendFormat("{0}{1}", (def.GetCpuAdded() / 1000.00).ToString("0.00", COST_CULTURE_INFO), StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_THOUSAND));
				}
				else
				{
					sb.Append(def.GetCpuAdded());
				}
				_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_CPU_BUDGET).Replace(StringTable.SHOP_FILTER_VIEW_MIN_VALUE, prev_value_string).Replace(StringTable.SHOP_FILTER_VIEW_MAX_VALUE, sb.ToString()));
				prev_value_string = sb.ToString();
			}

			_popupList.value = _popupList.items[0];
		}

		internal void SetSearchFieldFilter(Action<uint> a)
		{
			_onFilterUpdated = a;
			UpdateSearchFieldFilterStrings();
		}

		internal void SetSearchModeFilter(Action<uint> a)
		{
			_onFilterUpdated = a;
			UpdateSearchModeFilterStrings();
		}
		
		internal void SetRarityFilter(Action<uint> a)
		{
			_onFilterUpdated = a;
			UpdateRarityFilterStrings();
		}

		/// <summary>
		/// The order of entries fixes the reported index: 0 is any rarity, then 1 is standard, up
		/// to 5 for legendary.
		/// </summary>
		internal void UpdateRarityFilterStrings()
		{
			_popupList.items.Clear();
			
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_ANY_RARITY));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_STANDARD));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_ADVANCED));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_EXPERT));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_MASTER));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_LEGENDARY));

			_popupList.value = _popupList.items[0];
		}

		internal void SetCostFilter(Action<uint> a)
		{
			_onFilterUpdated = a;
			UpdateCostFilterStrings();
		}

		internal void UpdateCostFilterStrings()
		{
			_popupList.items.Clear();
			
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_ANY_COST));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_LIRAGEN));
			_popupList.items.Add(StringTableBase<StringTable>.Instance.GetString(StringTable.SHOP_FILTER_VIEW_DARKENIUM));

			_popupList.value = _popupList.items[0];
		}

		public void OnChange ()
		{
			// Takes the position of the selected label. A label that is not in items gives IndexOf
			// -1, which the cast turns into uint.MaxValue.
			uint value = (uint)_popupList.items.IndexOf(_popupList.value);
			if (value != _prevIndex && _onFilterUpdated != null)
			{
				_prevIndex = value;
				_onFilterUpdated(value);
			}
		}

		public uint GetValue()
		{
			return _prevIndex;
		}

		/// <summary>
		/// _prevIndex is cleared first, so if assigning the first entry raises OnChange, index 0
		/// matches it and the callback is not called.
		/// </summary>
		public void Reset()
		{
			 _prevIndex = 0;
			_popupList.value = _popupList.items[0];

		}
	}
}
