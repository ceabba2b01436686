using UnityEngine;

namespace Mothership
{
	internal sealed class YourClanView : ClanSectionViewBase
	{
		public GameObject PlayerListTemplate;

		public GameObject PlayerListItemTemplate;

		public GameObject PlayerListHeaderItemTemplate;

		public GameObject PlayerListContainerArea;

		public GameObject ErrorLabelTemplate;

		public GameObject InviteButtonTemplate;

		public GameObject JoinButtonTemplate;

		public GameObject LeaveButtonTemplate;

		public GameObject LessThanTenMembersWarningMessage;

		public GameObject clanSizeLabelTemplate;

		public GameObject seasonExperienceLabelTemplate;

		public GameObject seasonRobitsLabelTemplate;

		public GameObject yourclanAvatarImageTemplate;

		public GameObject yourclanDescriptionTextEntryTemplate;

		public GameObject yourclanDescriptionTextLabelTemplate;

		public GameObject yourclanDescriptionTooltipTextLabelTemplate;

		public GameObject yourclanInviteStatusPopUpListTemplate;

		public GameObject yourclanInviteStatusTemplate;

		public GameObject yourclanNameTextLabelTemplate;

		public GameObject yourclanUploadAvatarImageButtonTemplate;

		internal override ClanSectionType SectionType
		{
			get { return ClanSectionType.YourClan; }
		}
	}
}
