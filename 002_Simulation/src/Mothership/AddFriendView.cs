using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
	internal sealed class AddFriendView : MonoBehaviour, IChainListener
	{
		public GameObject inviteFriendButton;

		public GameObject closeFriendInvitationButton;

		public GameObject dismissButton;

		public GameObject playerNameTextField;

		public GameObject errorLabel;

		private bye _controller;

		public void InjectController(bye controller)
		{
			_controller = controller;
		}

		public void Listen(object message)
		{
			if (_controller != null)
			{
				_controller.OnMessage(message);
			}
		}
	}
}
