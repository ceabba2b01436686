using UnityEngine;

namespace Robocraft.GUI
{
	internal sealed class ClanSearchListComponentView : GenericListComponentView
	{
		private GameObject _loadMoreItemsButton;

		public void SetLoadMoreItemsButton(GameObject button)
		{
			_loadMoreItemsButton = button;
		}

		public override void RepositionToTop()
		{
			base.RepositionToTop();
			if (_loadMoreItemsButton != null)
			{
				_loadMoreItemsButton.transform.localPosition = new Vector3(0f, -itemSpacing * items.Count, 0f);
			}
		}
	}
}
