/*
 * Confirmation panel for recycling. RecyclerCartLayout shows it and passes in the cart's cube
 * count and total, and those values are substituted into a localized message.
 */
using UnityEngine;

namespace Mothership.Recycler
{
	internal sealed class ConfirmRecycleItemsDialog : MonoBehaviour
	{
		public UILabel numCubesLabel;

		public UILabel totalRobitsCostLabel;

		private void Start()
		{
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		public void UpdateLabels(uint numCubes, long totalRobits)
		{
			totalRobitsCostLabel.text = totalRobits.ToString();
			string arg = numCubes.ToString();
			// The message shows the total grouped by the current culture, so 12345 becomes 12,345
			// under English settings. totalRobitsCostLabel above gets it without grouping.
			string arg2 = totalRobits.ToString("#,##0");
			string text = StringTableBase<StringTable>.Instance.GetString(StringsRecyclerConfirm.MESSAGE_PART_ONE).Replace(StringsRecyclerConfirm.MESSAGE_PLACEHOLDER_CUBES, arg).Replace(StringsRecyclerConfirm.MESSAGE_PLACEHOLDER_ROBITS, arg2);
			numCubesLabel.text = text;
		}
	}
}
