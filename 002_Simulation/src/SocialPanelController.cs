/*
 * Controls the social panel view. It shows or hides the view whenever the gate service runs its
 * check, routes GUI messages to the view, and tracks whether the friend or clan screen is
 * maximized. SetView must provide the view before framework initialization, which builds a signal
 * chain on it, subscribes to party invite, update and status events, and asks for a pending invite
 * behind a loading screen. Those subscriptions are disposed when the framework is destroyed.
 * ProcessInput, called from outside, turns outside clicks and Escape into close messages.
 */
using System;
using Mothership;
using Mothership.GUI;
using Mothership.GUI.Social;
using Robocraft.GUI;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class SocialPanelController : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, IInjectionListener
{
	[Inject]
	internal CommandBuilder CommandBuilder
	{
		private get
		{
			return this.commandBuilder;
		}
		set
		{
			this.commandBuilder = value;
		}
	}

	[Inject]
	internal ShortCutService GateService
	{
		private get
		{
			return this.gateService;
		}
		set
		{
			this.gateService = value;
		}
	}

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
	internal ChatCommandHandler PopupService
	{
		private get
		{
			return this.popupService;
		}
		set
		{
			this.popupService = value;
		}
	}

	[Inject]
	internal ClanQueryService MessageHub
	{
		private get
		{
			return this.messageHub;
		}
		set
		{
			this.messageHub = value;
		}
	}

	[Inject]
	internal IPurchaseFlow UiHelper
	{
		private get
		{
			return this.uiHelper;
		}
		set
		{
			this.uiHelper = value;
		}
	}

	[Inject]
	internal LoadingIndicator Preferences
	{
		private get
		{
			return this.preferences;
		}
		set
		{
			this.preferences = value;
		}
	}

	/// <summary>
	/// When enabling, the view is activated before broadcasting; when disabling, it broadcasts
	/// before deactivating. Either way the view is active while the message is sent.
	/// </summary>
	public void OnDependenciesInjected()
	{
		this.GateService.AddLegalEntityRequirementCheck(delegate
		{
			if (this.GateService.IsEnabled())
			{
				this._socialGUIView.gameObject.SetActive(true);
				this._socialGUIView.DeepBroadcast<SocialMessage>(new SocialMessage(SocialMessageType.SocialViewEnabled, string.Empty, null));
			}
			else
			{
				this._socialGUIView.DeepBroadcast<SocialMessage>(new SocialMessage(SocialMessageType.SocialViewDisabled, string.Empty, null));
				this._socialGUIView.gameObject.SetActive(false);
			}
		});
	}

	public void OnFrameworkDestroyed()
	{
		this._communicationHandle.Dispose();
	}

	public void OnFrameworkInitialized()
	{
		this._signalChain = new SignalChain(this._socialGUIView.transform);
		this._communicationHandle = this.MessageHub.CreateState();
		this._communicationHandle.Subscribe<IPlatoonInviteListener, NamedPosition>(new Action<NamedPosition>(this.OnGetLobbyInvite), null);
		// An update naming any user other than the signed-in one, compared case-insensitively,
		// clears the party invite indicator.
		this._communicationHandle.Subscribe<IPlatoonUpdateListener, string>(delegate(string name)
		{
			if (!name.Equals(global::Authentication.User.Instance().Username, StringComparison.InvariantCultureIgnoreCase))
			{
				this._signalChain.DeepBroadcast<SocialReceivedPartyInviteMessage>(new SocialReceivedPartyInviteMessage(false));
			}
		}, null);
		// Also clears the indicator when this user is ready and has clan id 0.
		this._communicationHandle.Subscribe<IPlatoonStatusListener, string, UserClanData>(delegate(string username, UserClanData info)
		{
			if (username.Equals(global::Authentication.User.Instance().Username, StringComparison.InvariantCultureIgnoreCase) && info.clanState == LobbyPlayer.PlayerReadyState.Ready && (int)info.clanId == 0)
			{
				this._signalChain.DeepBroadcast<SocialReceivedPartyInviteMessage>(new SocialReceivedPartyInviteMessage(false));
			}
		}, null);
		this.CheckForLobbyInvite();
	}

	public void RegisterContextListeners(IContextNotifer notifier)
	{
		notifier.AddFrameworkInitializationListener(this);
		notifier.AddFrameworkDestructionListener(this);
	}

	public void SetView(SocialGUIView view)
	{
		this._socialGUIView = view;
	}

	/// <summary>
	/// Dispatches on the runtime type, checked in order. A button click maximizes the clan or
	/// friend screen depending on its originator. Joining, leaving or creating a clan refreshes
	/// data, the close messages clear the maximized flags, and a TextHolder starts a search for its
	/// text.
	/// </summary>
	public void HandleMessage(object data)
	{
		if (data is GenericComponentMessage)
		{
			GenericComponentMessage genericComponentMessage = data as GenericComponentMessage;
			if (genericComponentMessage.Message == MessageType.ButtonClicked)
			{
				if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517038110))
				{
					this._clanScreenMaximized = true;
					this._socialGUIView.DeepBroadcast<SocialMessage>(new SocialMessage(SocialMessageType.MaximizeClanScreen, string.Empty, null));
				}
				if (genericComponentMessage.Originator == ObfuscatedStrings.GetString(1517038081))
				{
					this._friendScreenMaximized = true;
					this._socialGUIView.DeepBroadcast<SocialMessage>(new SocialMessage(SocialMessageType.MaximizeFriendScreen, string.Empty, null));
				}
			}
		}
		else if (data is ContentKey)
		{
			if (((ContentKey)data).GetKind() == ContentKey.ContentKind.CloseFriendCodeInput)
			{
				this._socialGUIView.DeepBroadcast<SocialMessage>(new SocialMessage(SocialMessageType.CloseSocialScreens, ObfuscatedStrings.GetString(1517033278), null));
			}
		}
		else if (data is SocialMessage)
		{
			SocialMessage socialMessage = data as SocialMessage;
			if (socialMessage.messageDispatched == SocialMessageType.ClanJoined || socialMessage.messageDispatched == SocialMessageType.ClanLeft || socialMessage.messageDispatched == SocialMessageType.ClanCreated)
			{
				this._socialGUIView.DeepBroadcast<GenericComponentMessage>(new GenericComponentMessage(MessageType.RefreshData, ObfuscatedStrings.GetString(1517039078), ObfuscatedStrings.GetString(1517030643)));
			}
			else if (socialMessage.messageDispatched == SocialMessageType.ClanScreenClosed)
			{
				this._clanScreenMaximized = false;
			}
			else if (socialMessage.messageDispatched == SocialMessageType.FriendScreenClosed)
			{
				this._friendScreenMaximized = false;
			}
		}
		else if (data is TextHolder)
		{
			TextHolder textHolder = data as TextHolder;
			this.ShowSocialAndOpenFriendScreen(textHolder.GetText());
		}
	}

	/// <summary>
	/// A left click on nothing, or on something outside the social view's parent, counts as a click
	/// outside. Escape closes the maximized screens if there are any, otherwise the whole panel,
	/// and always broadcasts the empty placeholder.
	/// </summary>
	internal void ProcessInput()
	{
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			GameObject hoveredObject = UICamera.hoveredObject;
			if (hoveredObject == null || !this.IsFriendOrClanClick(hoveredObject))
			{
				this._socialGUIView.DeepBroadcast<SocialMessage>(new SocialMessage(SocialMessageType.ClickedOutsideSocial, string.Empty, null));
			}
			BuildModeGuard.NotifyIfTargetLost(hoveredObject, this._socialGUIView.transform.parent, this.GateService, this.UiHelper);
		}
		if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
		{
			if (this._friendScreenMaximized || this._clanScreenMaximized)
			{
				this._socialGUIView.DeepBroadcast<SocialMessage>(new SocialMessage(SocialMessageType.CloseSocialScreens, ObfuscatedStrings.GetString(1517033278), null));
			}
			else
			{
				this._socialGUIView.DeepBroadcast<ContentKey>(new ContentKey(ContentKey.ContentKind.CloseSocial, null));
			}
			this._socialGUIView.DeepBroadcast<EmptyPlaceholder2>(new EmptyPlaceholder2());
		}
	}

	private bool IsFriendOrClanClick(GameObject gameObject)
	{
		return SocialInviteValidator.IsDescendantOf(this._socialGUIView.transform.parent, gameObject.transform);
	}

	/// <summary>
	/// Builds and runs a SearchCommand with the given name.
	/// </summary>
	private void ShowSocialAndOpenFriendScreen(string name)
	{
		this.CommandBuilder.Build<SearchCommand>().SetData(name).Execute();
	}

	private void OnGetLobbyInvite(NamedPosition info)
	{
		this._signalChain.DeepBroadcast<SocialReceivedPartyInviteMessage>(new SocialReceivedPartyInviteMessage(true));
	}

	/// <summary>
	/// Both the success and failure paths hide the loading screen under the same key. A null
	/// response means there is no pending invite.
	/// </summary>
	private void CheckForLobbyInvite()
	{
		this.Preferences.ShowLoadingScreen(ObfuscatedStrings.GetString(1517039063), false);
		((IServiceRequestFactory)this.RequestFactory).Create<IGetPendingInviteRequest>().SetAnswer(new ServiceAnswer<NamedPosition>(delegate(NamedPosition response)
		{
			this._signalChain.DeepBroadcast<SocialReceivedPartyInviteMessage>(new SocialReceivedPartyInviteMessage(response != null));
			this.Preferences.HideLoadingScreen(ObfuscatedStrings.GetString(1517039063));
		}, new Action<ServiceBehaviour>(this.OnFailedRequest))).Execute();
	}

	/// <summary>
	/// Error code 38 is ignored; any other failure shows an error dialog.
	/// </summary>
	private void OnFailedRequestNoLoadingScreen(ServiceBehaviour fail)
	{
		if (fail.errorCode != 38)
		{
			ErrorReporter2.ShowError(new ErrorDialogData(fail.errorTitle, fail.errorBody), null, true);
		}
	}

	/// <summary>
	/// Hides the loading screen opened by CheckForLobbyInvite, then reports the error.
	/// </summary>
	private void OnFailedRequest(ServiceBehaviour fail)
	{
		this.Preferences.HideLoadingScreen(ObfuscatedStrings.GetString(1517039063));
		this.OnFailedRequestNoLoadingScreen(fail);
	}

	private CommandBuilder commandBuilder;

	private ShortCutService gateService;

	private ServiceContainer requestFactory;

	/// <summary>
	/// Together with the clan flag, decides whether Escape closes only the maximized screens or the
	/// whole panel.
	/// </summary>
	private bool _friendScreenMaximized;

	private bool _clanScreenMaximized;

	/// <summary>
	/// Created in OnFrameworkInitialized and disposed in OnFrameworkDestroyed.
	/// </summary>
	private BrawlModel _communicationHandle;

	private ClanQueryService messageHub;

	private IPurchaseFlow uiHelper;

	private LoadingIndicator preferences;

	private ChatCommandHandler popupService;

	private SocialGUIView _socialGUIView;

	private SignalChain _signalChain;
}
