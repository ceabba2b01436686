/*
 * Manages the clan-invites section. Initialize builds an item list and an expandable-list adapter
 * over the injected service container, and subscribes to a query-service state for single-invite
 * and whole-list changes. SetView binds both lists to the view through the presenter and loads
 * them. Each later change reloads both in parallel and then broadcasts RefreshData. Button clicks
 * inside the list unpack the invite and run an accept or decline command.
 */
using System;
using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class ClanInvitesMediator : ClanViewBase
{
	private ServiceItemList invitesList;
	private ExpandableListAdapter invitesAdapter;
	private BrawlModel inviteModel;
	private ServiceContainer clanService;
	private ClanInvitesPresenter clanInvitesPresenter;
	private ClanScreenPresenter navigationService;
	private CommandBuilder commandBuilder;
	private ClanQueryService requestDispatcher;

	/// <summary>
	/// Each injected property is set by the container and has a private getter, so only this
	/// mediator reads the service.
	/// </summary>
	[Inject]
	internal ServiceContainer ClanService
	{
		private get { return clanService; }
		set { clanService = value; }
	}

	[Inject]
	internal ClanInvitesPresenter ClanInvitesPresenter
	{
		private get { return clanInvitesPresenter; }
		set { clanInvitesPresenter = value; }
	}

	[Inject]
	internal ClanScreenPresenter NavigationService
	{
		private get { return navigationService; }
		set { navigationService = value; }
	}

	[Inject]
	internal CommandBuilder CommandBuilder
	{
		private get { return commandBuilder; }
		set { commandBuilder = value; }
	}

	[Inject]
	internal ClanQueryService RequestDispatcher
	{
		private get { return requestDispatcher; }
		set { requestDispatcher = value; }
	}

	public override ClanSectionType SectionType()
	{
		return ClanSectionType.ClanInvites;
	}

	public override void OnShow()
	{
	}

	public override void OnHide()
	{
	}

	public override void HandleSocialMessage(SocialMessage message)
	{
		// Only a data-refresh message whose detail matches the stored string id reloads the item
		// list's headers, with RefreshMainPanel as the success callback.
		if (message.messageDispatched == SocialMessageType.DataNeedsRefreshing && message.extraDetails == ObfuscatedStrings.GetString(1517033008))
		{
			this.invitesList.LoadHeaders(new Action(this.RefreshMainPanel), new Action<ServiceBehaviour>(this.OnLoadFailed));
		}
	}

	private void OnLoadFailed(ServiceBehaviour behaviour)
	{
	}

	public override void HandleGenericMessage(GenericComponentMessage message)
	{
		// A plain button click from the matching originator runs the command built for le, with no
		// data injected.
		if (message.Message == MessageType.ButtonClicked && message.Originator == ObfuscatedStrings.GetString(1517032999))
		{
			CommandBuilder.Build<le>().Execute();
		}
		if (message.Message == MessageType.ButtonWithinListClicked && message.Originator == ObfuscatedStrings.GetString(1517032976) && message.Message == MessageType.ButtonWithinListClicked)
		{
			cyt.cyu inviteData = message.Data.UnpackData<cyt.cyu>();
			// Accept passes the invite's agnr and agnq fields to the join command and bubbles
			// ClanJoined right after Execute returns; Decline sends the same two fields to the
			// decline command.
			if (inviteData.agns == cyt.cyv.Accept)
			{
				UploadText joinData = new UploadText(inviteData.agnr, inviteData.agnq);
				CommandBuilder.Build<dsh>().Inject(joinData).Execute();
				SocialMessageBus.BubbleMessage(new SocialMessage(SocialMessageType.ClanJoined, string.Empty, null));
			}
			if (inviteData.agns == cyt.cyv.Decline)
			{
				NameValuePair declineData = new NameValuePair(inviteData.agnr, inviteData.agnq);
				CommandBuilder.Build<ddq>().Inject(declineData).Execute();
			}
		}
	}

	private void OnInvitesChanged(ResultEntry[] invites)
	{
		this.RefreshLists();
		// An empty list leaves nothing to answer, so the section sends a back message and reports
		// that all invitations were handled; the reload above still starts first.
		if (invites.Length == 0)
		{
			SocialMessageBus.SendClanMessage(new SocialMessage(SocialMessageType.SingleTabOnTopBackClicked, string.Empty, null));
			SocialMessageBus.SendClanMessage(new SocialMessage(SocialMessageType.AllInvitationsDealtWith, string.Empty, null));
		}
	}

	private void OnInviteChanged(ResultEntry invite, ResultEntry[] invites)
	{
		this.RefreshLists();
	}

	public override void Initialize()
	{
		this.invitesList = new ServiceItemList(this.ClanService);
		this.invitesAdapter = new ExpandableListAdapter(this.ClanService);
		this.inviteModel = this.RequestDispatcher.CreateState();
		this.inviteModel.Subscribe<IClanInviteListener, ResultEntry, ResultEntry[]>(new Action<ResultEntry, ResultEntry[]>(this.OnInviteChanged), null);
		this.inviteModel.Subscribe<IClanDataListener, ResultEntry[]>(new Action<ResultEntry[]>(this.OnInvitesChanged), null);
	}

	private void RefreshLists()
	{
		// Both header loads run concurrently on the shared TaskRunner, and OnListsRefreshed fires
		// when the collection completes, after both routines have finished.
		ParallelTaskCollection parallelTaskCollection = new ParallelTaskCollection();
		parallelTaskCollection.Add(this.invitesList.LoadHeadersRoutine());
		parallelTaskCollection.Add(this.invitesAdapter.LoadHeadersRoutine());
		parallelTaskCollection.onComplete += this.OnListsRefreshed;
		TaskRunner.Instance.Run(parallelTaskCollection);
	}

	private void OnListsRefreshed()
	{
		DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, ObfuscatedStrings.GetString(1517086368), string.Empty));
	}

	public override void SetView(ClanSectionViewBase clanSectionView)
	{
		// Uses the lists built in Initialize, so Initialize must run first; a view of any other
		// type becomes null through the as-cast.
		ClanInvitesView view = clanSectionView as ClanInvitesView;
		this.ClanInvitesPresenter.BindInvites(view, this.invitesList, this.invitesAdapter);
		this.RefreshLists();
	}

	private void RefreshMainPanel()
	{
		DispatchGenericMessage(new GenericComponentMessage(MessageType.RefreshData, ObfuscatedStrings.GetString(1517086368), string.Empty));
	}
}
