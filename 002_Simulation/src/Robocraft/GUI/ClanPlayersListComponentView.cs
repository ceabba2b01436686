using UnityEngine;

namespace Robocraft.GUI
{
	internal sealed class ClanPlayersListComponentView : GenericExpandeableListComponentView
	{
		private GameObject _warningMessage;

		public void SetWarningMessageGO(GameObject warningMessage)
		{
			_warningMessage = warningMessage;
		}

		public void ShowLessThanTenMembers(bool show)
		{
			if (_warningMessage != null)
			{
				_warningMessage.SetActive(show);
			}
		}
	}
}
