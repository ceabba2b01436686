using Robocraft.GUI;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
	public abstract class ClanSectionViewBase : MonoBehaviour, IChainListener
	{
		private IClanSectionController _controller;

		internal abstract ClanSectionType SectionType { get; }

		internal void SetController(IClanSectionController controller)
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
