using UnityEngine;

namespace Mothership.GUI.Clan
{
	internal sealed class ButtonView : MonoBehaviour
	{
		private ClanButtonController _controller;

		public void InjectController(ClanButtonController controller)
		{
			_controller = controller;
		}

		private void OnClick()
		{
			if (_controller != null)
			{
				_controller.OnClicked();
			}
		}
	}
}
