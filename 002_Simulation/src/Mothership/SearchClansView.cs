using UnityEngine;

namespace Mothership
{
	internal sealed class SearchClansView : ClanSectionViewBase
	{
		public GameObject ClanListTemplate;

		public GameObject ClanListItemTemplate;

		public GameObject ClanListContainerArea;

		public GameObject LoadMoreButtonTemplate;

		public GameObject SearchTextEntryTemplate;

		public GameObject SearchTextEntryContainerArea;

		internal override ClanSectionType SectionType
		{
			get { return ClanSectionType.SearchClan; }
		}
	}
}
