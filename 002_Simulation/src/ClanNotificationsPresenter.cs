/*
 * Drives the clan notifications box. SetView binds a members context to the view, asks for clan
 * info, then creates the clan model and subscribes to its member and invite events. In a clan, the
 * box shows and headers load in a task; without one, it hides and pending entries only set the
 * alert. Member updates go into the context and are announced with a RefreshData broadcast.
 */
using System;
using Fabric;
using Mothership.GUI.Social;
using Robocraft.GUI;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ClanNotificationsPresenter : ComponentMessageHandler, IWaitForFrameworkDestruction
{
	[Inject]
	internal ServiceContainer RequestFactory
	{
		private get
		{
			return this.requestFactory;
		}
		set
		{
			this.requestFactory = value;
		}
	}

	[Inject]
	internal ComponentViewBinder ViewBinder
	{
		private get
		{
			return this.viewBinder;
		}
		set
		{
			this.viewBinder = value;
		}
	}

	[Inject]
	internal ClanQueryService DataBroker
	{
		private get
		{
			return this.dataBroker;
		}
		set
		{
			this.dataBroker = value;
		}
	}

	/// <summary>
	/// Disposes the model that SetView created and subscribed to.
	/// </summary>
	public void OnFrameworkDestroyed()
	{
		this.clanModel.Dispose();
	}

	public override void OnViewCreated(GameObject view)
	{
		// Plays a sound from the shared audio event table, using the new view as the source
		// object.
		EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[132], EventAction.PlaySound, null, view);
	}

	public override void SetView(NotificationsBoxView view)
	{
		base.SetView(view);
		// The context must exist and be bound before RefreshClanInfo, because its answer can call
		// LoadClanData on the context.
		this.clanContext = new ClanMembersContext(this.RequestFactory);
		this.ViewBinder.Bind(view, this.clanContext);
		this.RefreshClanInfo();
		this.clanModel = this.DataBroker.CreateState();
		this.SubscribeToClanEvents();
	}

	public override void OnGenericMessage(GenericComponentMessage message)
	{
		base.OnGenericMessage(message);
		// Any RefreshData message sends a new clan info request, which may reload headers again.
		if (message.Message == MessageType.RefreshData)
		{
			this.RefreshClanInfo();
		}
	}

	public override void OnOtherMessage(object message)
	{
		// Updates the alert from the entries the creation message carries.
		if (message is ClanCreatedMessage)
		{
			this.OnEntriesChanged((message as ClanCreatedMessage).GetEntries());
		}
	}

	private void RefreshClanInfo()
	{
		ClanInfoRequest6 request = ((IServiceRequestFactory)this.RequestFactory).Create<ClanInfoRequest6>();
		request.SetAnswer(new ServiceAnswer<SocialServiceLayer.ClanInfo>(delegate(SocialServiceLayer.ClanInfo clanInfo)
		{
			// A null answer means the player has no clan: the box is hidden and pending entries
			// are fetched only to set the alert.
			if (clanInfo != null)
			{
				this.notificationsBoxView.gameObject.SetActive(true);
				this.LoadClanData();
			}
			else
			{
				this.notificationsBoxView.gameObject.SetActive(false);
				this.LoadEntries();
			}
		}, delegate(ServiceBehaviour behaviour)
		{
			// The error dialog uses the behaviour's title and body plus a localized string looked
			// up by key.
			ErrorDialogData errorData = new ErrorDialogData(behaviour.errorTitle, behaviour.errorBody, Localization.Get(ObfuscatedStrings.GetString(1517075777)));
			ErrorReporter2.ShowError(errorData, null, true);
		}));
		request.Execute();
	}

	private void SubscribeToClanEvents()
	{
		// Sorted, loaded and refreshed member lists all end in OnMembersChanged; the second
		// callback argument is ignored.
		this.clanModel.Subscribe<MembersSortedMessage, ClanMemberEntry[], AuthResult>(delegate(ClanMemberEntry[] members, AuthResult result)
		{
			this.OnMembersChanged(members);
		}, null);
		this.clanModel.Subscribe<MembersLoadRequest, ClanMemberEntry[], ClanMemberEntry>(new Action<ClanMemberEntry[], ClanMemberEntry>(this.OnMembersChanged), null);
		this.clanModel.Subscribe<MembersRefreshRequest, ClanMemberEntry[], ClanMemberEntry>(new Action<ClanMemberEntry[], ClanMemberEntry>(this.OnMembersChanged), null);
		this.clanModel.Subscribe<IClanInviteListener, ResultEntry, ResultEntry[]>(new Action<ResultEntry, ResultEntry[]>(this.OnEntriesChanged), null);
		this.clanModel.Subscribe<IClanDataListener, ResultEntry[]>(new Action<ResultEntry[]>(this.OnEntriesChanged), null);
	}

	private void OnMembersChanged(ClanMemberEntry[] members, ClanMemberEntry member)
	{
		this.OnMembersChanged(members);
	}

	private void OnMembersChanged(ClanMemberEntry[] members)
	{
		(this.clanContext as ClanMembersContext).SetMembers(members);
		this.BroadcastMessage(new GenericComponentMessage(MessageType.RefreshData, this.notificationsBoxView.Name, string.Empty));
	}

	private void OnEntriesChanged(ResultEntry entry, ResultEntry[] entries)
	{
		this.OnEntriesChanged(entries);
	}

	private void OnEntriesChanged(ResultEntry[] entries)
	{
		// Null clears the alert; otherwise it shows only when there is at least one entry.
		// Example: 0 entries hides it, 3 show it.
		if (entries == null)
		{
			this.notificationsBoxView.ShowAlert(false);
		}
		else
		{
			this.notificationsBoxView.ShowAlert(entries.Length > 0);
		}
	}

	private void LoadEntries()
	{
		IItemRequest request = ((IServiceRequestFactory)this.RequestFactory).Create<IItemRequest>();
		request.SetAnswer(new ServiceAnswer<ResultEntry[]>(delegate(ResultEntry[] entries)
		{
			// Unlike OnEntriesChanged, a null answer here leaves the alert unchanged.
			if (entries != null)
			{
				this.notificationsBoxView.ShowAlert(entries.Length > 0);
			}
		}, new Action<ServiceBehaviour>(this.OnRequestFailed)));
		request.Execute();
	}

	private void OnRequestFailed(ServiceBehaviour behaviour)
	{
		ErrorDialogData errorData = new ErrorDialogData(behaviour.errorTitle, behaviour.errorBody, Localization.Get(ObfuscatedStrings.GetString(1517075777)));
		ErrorReporter2.ShowError(errorData, null, true);
	}

	private void LoadClanData()
	{
		// The collection holds only the header routine, so onComplete fires when headers finish
		// loading, and the broadcast then refreshes listeners.
		ParallelTaskCollection parallelTaskCollection = new ParallelTaskCollection();
		parallelTaskCollection.Add(this.clanContext.LoadHeadersRoutine());
		parallelTaskCollection.onComplete += delegate()
		{
			this.BroadcastMessage(new GenericComponentMessage(MessageType.RefreshData, this.notificationsBoxView.Name, string.Empty));
		};
		TaskRunner.Instance.Run(parallelTaskCollection);
	}

	private ClanSearchContext clanContext;

	private BrawlModel clanModel;

	private ServiceContainer requestFactory;

	private ComponentViewBinder viewBinder;

	private ClanQueryService dataBroker;
}
