/*
 * Popup that fills two labels with a buy count and an earnings sum, grouping digits by the current
 * culture, then shows itself until hidden.
 */
using UnityEngine;

namespace Mothership
{
	internal class CollectedEarningsPopup : MonoBehaviour
	{
		public UILabel buyCountLabel;

		public UILabel earningsLabel;

		public void Show(int buyCounter, int sum)
		{
			this.buyCountLabel.text = buyCounter.ToString("N0");
			this.earningsLabel.text = sum.ToString("N0");
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}
	}
}
