using Robocraft.GUI;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
	public abstract class FriendSectionViewBase : MonoBehaviour, IChainListener
	{
		private IFriendSectionController _controller;

		internal void SetController(IFriendSectionController controller)
		{
			_controller = controller;
		}

		public void Listen(object message)
		{
			if (_controller == null)
			{
				return;
			}
			if (message is GenericComponentMessage)
			{
				_controller.HandleGenericMessage((GenericComponentMessage)message);
			}
			else if (message is SocialMessage)
			{
				_controller.HandleSocialMessage((SocialMessage)message);
			}
			else
			{
				_controller.HandleMessage(message);
			}
		}

		public void DispatchGenericMessage(GenericComponentMessage message)
		{
			new SignalChain(transform).DeepBroadcast(message);
		}

		public void BubbleMessage(object message)
		{
			new BubbleSignal<IChainRoot>(transform).Dispatch(message);
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
