using System;
using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class ClanSearchController : ClanViewBase
{
	private ClanListProvider _clanList;

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	[Inject]
	internal ClanSearchViewController SearchViewController { private get; set; }

	public override void Initialize()
	{
		_clanList = new ClanListProvider(RequestFactory);
	}

	public override ClanSectionType SectionType()
	{
		return ClanSectionType.SearchClan;
	}

	public override void SetView(ClanSectionViewBase view)
	{
		SearchViewController.InitializeClanSearchView(view as SearchClansView, _clanList);
		RefreshList();
	}

	public override void OnShow()
	{
		RefreshList();
	}

	public override void HandleGenericMessage(GenericComponentMessage message)
	{
		if (message.Message == MessageType.TextEntrySubmitted)
		{
			_clanList.SetSearchFilter(message.Data.UnpackData<string>(), false);
			RefreshList();
		}
		else if (message.Message == MessageType.ButtonClicked)
		{
			_clanList.IncreasePageSize();
			RefreshList();
		}
		else if (message.Message == MessageType.ButtonWithinListClicked && message.Originator == ObfuscatedStrings.GetString(1517037625))
		{
			SendClanMessage(new SocialMessage(SocialMessageType.ChangeTabTypeAndBringToTop, string.Empty, new ChangeTabTypeData(0, ClanSectionType.YourClan)));
			SendClanMessage(new SocialMessage(SocialMessageType.ConfigureYourClanData, message.Data.UnpackData<ListEntryDataContainer.ListEntryData>().Text, null));
		}
	}

	private void RefreshList()
	{
		_clanList.LoadHeaders(delegate
		{
			DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, ObfuscatedStrings.GetString(1517037625), string.Empty));
		}, ErrorReporter2.ShowError);
	}
}
