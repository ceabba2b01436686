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
				ClanSectionType activated;
				if (ActivatedSection(((SocialMessage)message).messageDispatched, out activated))
				{
					if (activated == SectionType)
						_controller.Show();
					else if (gameObject.activeSelf)
						_controller.Hide();
				}
				_controller.HandleSocialMessage((SocialMessage)message);
			}
			else
			{
				_controller.HandleMessage(message);
			}
		}

		// The section a tab's activate message (ClanScreenPresenter.ActivateSection) shows.
		private static bool ActivatedSection(SocialMessageType type, out ClanSectionType section)
		{
			switch (type)
			{
			case SocialMessageType.ActivateCreateClanTab:
				section = ClanSectionType.CreateClan;
				return true;
			case SocialMessageType.ActivateSearchClansTab:
				section = ClanSectionType.SearchClan;
				return true;
			case SocialMessageType.ActivateClanInvitesTab:
				section = ClanSectionType.ClanInvites;
				return true;
			case SocialMessageType.ActivateYourClanTab:
			case SocialMessageType.ActivateClanTab:
				section = ClanSectionType.YourClan;
				return true;
			default:
				section = ClanSectionType.YourClan;
				return false;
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
