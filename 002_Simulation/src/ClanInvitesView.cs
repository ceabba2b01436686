using Mothership;
using UnityEngine;

internal sealed class ClanInvitesView : ClanSectionViewBase
{
	public GameObject InviteesListTemplate;

	public GameObject InviteesListItemTemplate;

	public GameObject InviteesListHeaderItemTemplate;

	public GameObject InviteesListContainerArea;

	public GameObject DeclineAllButtonTemplate;

	internal override ClanSectionType SectionType
	{
		get { return ClanSectionType.ClanInvites; }
	}
}
