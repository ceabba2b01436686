/*
 * Drives a chat panel. Once dependencies are injected it loads shared colours, builds a message
 * registry, and either waits for the first connection or handles one that is already live; in both
 * cases it initialises the channel registry and then marks itself ready. Logged messages reach the
 * attached ChatView through OnMessageReceived and DisplayMessage. Typed input goes through
 * HandleInput to either the command router or SendMessage, which queues sends in pendingSends
 * while offline. OnConnected and OnDisconnected swap each other's subscriptions on each connection
 * change. Clan and roster answers keep the stored platoon and clan names in step with the joined
 * channels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SocialServiceLayer;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Utility;

/// <summary>
/// Subclasses supply OnViewReady and OnViewDestroyed. The constructor flag decides whether capture
/// events are posted into channels.
/// </summary>
internal abstract class SocialChatBase : IWaitForFrameworkDestruction, IMessageListener
{
	public abstract void OnViewReady();

	public abstract void OnViewDestroyed();

	/// <summary>
	/// When broadcastCaptures is false, ShouldBroadcast returns false before it looks at the
	/// channel kind, so capture and named-capture events never reach the log.
	/// </summary>
	protected SocialChatBase(bool broadcastCaptures = true)
	{
		this.broadcastCaptures = broadcastCaptures;
	}

	internal string GetPlatoonChannel()
	{
		return this.platoonChannel;
	}

	private void SetPlatoonChannel(string name)
	{
		this.platoonChannel = name;
	}

	internal string GetClanChannel()
	{
		return this.clanChannel;
	}

	private void SetClanChannel(string name)
	{
		this.clanChannel = name;
	}

	/// <summary>
	/// Like several injected services here, the getter is private, so the service can be set from
	/// outside but is read only inside this class.
	/// </summary>
	[Inject]
	internal ShortCutService ScreenService
	{
		private get
		{
			return this.screenService;
		}
		set
		{
			this.screenService = value;
		}
	}

	[Inject]
	internal ChatCommandHandler CommandRouter
	{
		get
		{
			return this.commandRouter;
		}
		set
		{
			this.commandRouter = value;
		}
	}

	[Inject]
	internal FriendsServiceBase BlockList
	{
		private get
		{
			return this.blockList;
		}
		set
		{
			this.blockList = value;
		}
	}

	[Inject]
	internal ChatChannelRegistry ChannelRegistry
	{
		get
		{
			return this.channelRegistry;
		}
		set
		{
			this.channelRegistry = value;
		}
	}

	[Inject]
	internal RecentContactService ChatHistory
	{
		get
		{
			return this.chatHistory;
		}
		set
		{
			this.chatHistory = value;
		}
	}

	[Inject]
	internal MessageBusFactory SocialContext
	{
		private get
		{
			return this.socialContext;
		}
		set
		{
			this.socialContext = value;
		}
	}

	[Inject]
	internal IServiceRequestFactory ServiceRequests
	{
		private get
		{
			return this.serviceRequests;
		}
		set
		{
			this.serviceRequests = value;
		}
	}

	[Inject]
	internal RemoteFlag WorldSwitcher
	{
		get
		{
			return this.worldSwitcher;
		}
		set
		{
			this.worldSwitcher = value;
		}
	}

	[Inject]
	internal WorldSwitchService WorldSwitchNotifier
	{
		private get
		{
			return this.worldSwitchNotifier;
		}
		set
		{
			this.worldSwitchNotifier = value;
		}
	}

	[Inject]
	internal TextNormalizer ChatChannels
	{
		get
		{
			return this.chatChannels;
		}
		set
		{
			this.chatChannels = value;
		}
	}

	[Inject]
	internal ServiceDispatcher Notifications
	{
		get
		{
			return this.notifications;
		}
		set
		{
			this.notifications = value;
		}
	}

	[Inject]
	internal CaptureEventBroker EventSubscriptions
	{
		private get
		{
			return this.eventSubscriptions;
		}
		set
		{
			this.eventSubscriptions = value;
		}
	}

	[Inject]
	internal AudioEventPoster ViewManager
	{
		private get
		{
			return this.viewManager;
		}
		set
		{
			this.viewManager = value;
		}
	}

	[Inject]
	internal ConfigEventBroker ProgressTracker
	{
		private get
		{
			return this.progressTracker;
		}
		set
		{
			this.progressTracker = value;
		}
	}

	[Inject]
	internal ServiceContainer RequestFactory
	{
		get
		{
			return this.requestFactory;
		}
		set
		{
			this.requestFactory = value;
		}
	}

	[Inject]
	internal ClanQueryService ClanSubscriptions
	{
		private get
		{
			return this.clanSubscriptions;
		}
		set
		{
			this.clanSubscriptions = value;
		}
	}

	/// <summary>
	/// Becomes true in OnSocialReady. Until then OnMessageReceived drops every message and Attach
	/// skips its replay.
	/// </summary>
	public bool IsDependencyReady()
	{
		return this.dependencyReady;
	}

	private void SetDependencyReady(bool ready)
	{
		this.dependencyReady = ready;
	}

	/// <summary>
	/// Static, so one ChatColours asset is shared by every instance.
	/// </summary>
	public static ChatColours GetSharedColours()
	{
		return SocialChatBase.sharedColours;
	}

	private static void SetSharedColours(ChatColours colours)
	{
		SocialChatBase.sharedColours = colours;
	}

	/// <summary>
	/// Order matters here. The registry must be built before IsOnline is checked, and OnViewReady
	/// runs last so a subclass sees every subscription already in place.
	/// </summary>
	public virtual void OnDependenciesInjected()
	{
		// Only the first instance loads the asset from Resources and calls Initialise; later
		// instances reuse the static copy.
		if (SocialChatBase.GetSharedColours() == null)
		{
			SocialChatBase.SetSharedColours((ChatColours)Resources.Load("ChatColours"));
			SocialChatBase.GetSharedColours().Initialise();
		}
		this.registry = this.SocialContext.Build();
		if (!this.registry.IsOnline())
		{
			// Offline: OnFirstConnected waits on the received event. Online: OnAlreadyConnected
			// initialises channels at once.
			this.registry.GetReceivedEvent().Add(new EventHandler(this.OnFirstConnected));
		}
		else
		{
			this.OnAlreadyConnected();
		}
		this.WorldSwitchNotifier.AddWorldSwitchListener(new Action<WorldSwitchMode>(this.OnWorldSwitch));
		// targetFlags is filled when the answer arrives. On failure RequestTargetFlags still hands
		// all-false flags to this callback.
		this.RequestTargetFlags(delegate(TargetFlags flags)
		{
			this.targetFlags = flags;
		});
		// Both subscription clients are disposed and nulled in OnFrameworkDestroyed.
		this.captureEvents = this.EventSubscriptions.CreateClient();
		this.captureEvents.Subscribe<CapturingCurrencyEvents, ResourceEntry>(new Action<ResourceEntry>(this.OnResourceCaptured), null);
		this.captureEvents.Subscribe<IEventSubscriber, NamePair>(new Action<NamePair>(this.OnNamedCapture), null);
		this.ChatChannels.Load("View_PlayerToolTip");
		this.clanEvents = this.ClanSubscriptions.CreateState();
		this.clanEvents.Subscribe<IClanEventListener, SocialPlayerBanStatusResult>(new Action<SocialPlayerBanStatusResult>(this.OnClanBan), null);
		this.clanEvents.Subscribe<LoadoutChangedEvent, SquadRoster>(new Action<SquadRoster>(this.OnClanInfoReceived), null);
		// This event has no payload and clears the clan name. If a clan name was stored, that
		// removes the secondary clan channel.
		this.clanEvents.Subscribe<IClanEventSource>(delegate()
		{
			this.SetClanName(null);
		}, null);
		this.ScreenService.AddScreenChangedListener(new Action(this.OnScreenChanged));
		// Delegate.Combine appends OnLocalize to the static notification. OnFrameworkDestroyed
		// takes it out with Delegate.Remove.
		Localization.onLocalize = (Localization.OnLocalizeNotification)Delegate.Combine(Localization.onLocalize, new Localization.OnLocalizeNotification(this.OnLocalize));
		this.OnViewReady();
	}

	/// <summary>
	/// Registers as the log's listener. If already ready, it replays every logged message through
	/// OnMessageReceived so a newly attached view catches up; otherwise OnSocialReady does the
	/// replay later.
	/// </summary>
	public void Attach(ChatView chatView)
	{
		this.view = chatView;
		MessageLog.GetInstance().SetListener(this);
		if (this.IsDependencyReady())
		{
			foreach (MessageBase message in MessageLog.GetInstance().GetMessages())
			{
				this.OnMessageReceived(message, this);
			}
		}
	}

	/// <summary>
	/// Acts only when the Debug input is enabled. With a platoon channel it selects the registry's
	/// default channel; without one it logs a localised status.
	/// </summary>
	internal void OpenDefaultChannel()
	{
		if (InputSystem.GetInstance().IsEnabled("Debug"))
		{
			if (this.GetPlatoonChannel() != null)
			{
				this.SelectDefaultChannel();
				return;
			}
			this.ShowStatus(Localization.Get("DebugLeave"));
		}
	}

	/// <summary>
	/// Only the currently attached view can detach. Passing a different view leaves the listener
	/// and view untouched.
	/// </summary>
	public void Detach(ChatView chatView)
	{
		if (this.view == chatView)
		{
			this.view = null;
			MessageLog.GetInstance().ReleaseListener(this);
		}
	}

	/// <summary>
	/// Handles ContentKey UI actions and SocialMessage visibility changes; any other message type
	/// is ignored.
	/// </summary>
	public void HandleMessage(object message)
	{
		if (message is ContentKey)
		{
			ContentKey contentKey = (ContentKey)message;
			switch (contentKey.GetKind())
			{
			case ContentKey.ContentKind.CHAT_SUBMIT:
				this.HandleInput(contentKey.GetPayloadText());
				// In battle, submitting a line also closes the social view.
				if (this.currentMode == ChatScreenMode.InBattle)
				{
					this.SetSocialViewOpen(false);
				}
				break;
			case ContentKey.ContentKind.CHAT_SELECT_CHANNEL:
				this.JoinChannel(contentKey.GetAsRewardDefinition());
				break;
			case ContentKey.ContentKind.CHAT_RECENTS_ACTIVITY_CLEARED:
				this.LeaveChannel();
				break;
			case ContentKey.ContentKind.CHAT_TOGGLE_MAXIMIZE:
				this.ToggleMaximized();
				break;
			case ContentKey.ContentKind.CHAT_OPENED:
				// Opening chat with no joined channel moves forward to the next channel without
				// skipping the current one.
				if (string.IsNullOrEmpty(this.joinedChannelName))
				{
					this.SwitchChannel(true, false);
				}
				break;
			case ContentKey.ContentKind.FORWARD_CHAT_INTERACTION:
				this.SetSocialViewOpen(true);
				break;
			case ContentKey.ContentKind.CHAT_FORWARDED:
				this.SetSocialViewOpen(false);
				break;
			}
		}
		else if (message is Mothership.SocialMessage)
		{
			Mothership.SocialMessage socialMessage = (Mothership.SocialMessage)message;
			switch (socialMessage.messageDispatched)
			{
			case Mothership.SocialMessageType.SocialViewDisabled:
				// Saves focus so SocialViewEnabled can restore it. Two disables in a row store
				// false the second time, because the first one already cleared isFocused.
				this.focusBeforeDisable = this.isFocused;
				this.SetSocialViewOpen(false);
				break;
			case Mothership.SocialMessageType.SocialViewEnabled:
				this.SetSocialViewOpen(this.focusBeforeDisable);
				break;
			case Mothership.SocialMessageType.ClickedOutsideSocial:
				this.SetSocialViewOpen(false);
				break;
			}
		}
	}

	/// <summary>
	/// Reads activeSelf, so the result reflects the view's own flag even when a parent object is
	/// inactive.
	/// </summary>
	public bool IsChatVisible()
	{
		return this.view.gameObject.activeSelf;
	}

	public bool IsSocialViewOpen()
	{
		return this.isFocused;
	}

	/// <summary>
	/// Does nothing when already in the requested state, so focus handling and cues run only on a
	/// real change.
	/// </summary>
	public void SetSocialViewOpen(bool open)
	{
		if (open != this.isFocused)
		{
			this.isFocused = open;
			this.OnViewToggled();
			if (this.isFocused)
			{
				this.ViewManager.PlayCueOne();
			}
			else
			{
				this.ViewManager.PlayCueTwo();
			}
		}
	}

	/// <summary>
	/// Unlike SetSocialViewOpen, this always runs the toggle, even if already unfocused. It then
	/// resets maximised from the saved preference.
	/// </summary>
	public void HideSocialView()
	{
		this.isFocused = false;
		this.OnViewToggled();
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_MINIMIZE, null);
		this.isMaximized = this.ReadMinimizedPreference();
		this.ApplyMaximized();
	}

	/// <summary>
	/// Reads the key that ToggleMaximized writes. A missing key gives GetInt's default of 0, which
	/// means minimised.
	/// </summary>
	protected virtual bool ReadMinimizedPreference()
	{
		return PlayerPrefs.GetInt("chat_maximized") != 0;
	}

	/// <summary>
	/// Acts only in build mode. A screen narrower than the style threshold gets the low-res layout;
	/// for example, width 1024 against threshold 1280 picks low-res.
	/// </summary>
	public void ApplyBuildModeStyle()
	{
		if (this.currentMode == ChatScreenMode.BuildMode)
		{
			if (Screen.width < this.view.buildModeStyle.horizontalLowResThreshold)
			{
				this.view.ApplyBuildModeLowResStyle();
			}
			else
			{
				this.view.ApplyBuildModeHighResStyle();
			}
		}
	}

	/// <summary>
	/// Other screens leave currentMode and the style unchanged. The battle stats screen counts as
	/// end-of-battle only when it sits on the overlay layer.
	/// </summary>
	private void OnScreenChanged()
	{
		GuiScreens guiScreens = this.ScreenService.GetCurrentScreen();
		if (guiScreens == GuiScreens.Garage)
		{
			this.currentMode = ChatScreenMode.Garage;
			this.view.ApplyGarageModeStyle();
		}
		else if (guiScreens == GuiScreens.BuildMode)
		{
			this.currentMode = ChatScreenMode.BuildMode;
			this.ApplyBuildModeStyle();
		}
		else if (guiScreens == GuiScreens.BattleCountdown)
		{
			this.currentMode = ChatScreenMode.BattleQueue;
			this.view.ApplyBattleQueueStyle();
		}
		else if (guiScreens == GuiScreens.BattleStatsScreen)
		{
			ScreenLayer screenLayer = this.ScreenService.GetScreen(GuiScreens.BattleStatsScreen).GetLayer();
			if (screenLayer == ScreenLayer.Overlay)
			{
				this.currentMode = ChatScreenMode.EndBattle;
				this.view.ApplyEndBattleStyle();
			}
		}
	}

	/// <summary>
	/// Disposes subscriptions, lets the subclass clean up, releases channels, then drops connection
	/// handlers and listeners.
	/// </summary>
	public virtual void OnFrameworkDestroyed()
	{
		if (this.captureEvents != null)
		{
			this.captureEvents.Dispose();
			this.captureEvents = null;
		}
		if (this.clanEvents != null)
		{
			this.clanEvents.Dispose();
			this.clanEvents = null;
		}
		this.OnViewDestroyed();
		// The channels are copied into a new list first, so releasing them does not enumerate the
		// registry's own collection while it changes.
		foreach (ChatChannel channel in new List<ChatChannel>(this.ChannelRegistry.GetAllChannels()))
		{
			this.ChannelRegistry.ReleaseChannel(channel);
		}
		// All three connection handlers are removed, because which of them is attached depends on
		// how far the connection got.
		this.registry.GetReceivedEvent().Remove(new EventHandler(this.OnFirstConnected));
		this.registry.GetStatusEvent().Remove(new EventHandler(this.OnDisconnected));
		this.registry.GetReceivedEvent().Remove(new EventHandler(this.OnConnected));
		MessageLog.GetInstance().ReleaseListener(this);
		Localization.onLocalize = (Localization.OnLocalizeNotification)Delegate.Remove(Localization.onLocalize, new Localization.OnLocalizeNotification(this.OnLocalize));
	}

	/// <summary>
	/// For chat messages, the channel is looked up by body and result source, and the message is
	/// discarded if that channel is muted.
	/// </summary>
	public void OnMessageReceived(MessageBase message, object sender)
	{
		if (!this.IsDependencyReady())
		{
			return;
		}
		BaseClientChatMessage baseClientChatMessage = message as BaseClientChatMessage;
		if (baseClientChatMessage != null)
		{
			string channelName = baseClientChatMessage.GetBody();
			ChatColourKey colourKey = baseClientChatMessage.GetResultSource();
			if (this.ChannelRegistry.FindChannel(channelName, colourKey).IsMuted())
			{
				return;
			}
		}
		this.DisplayMessage(message);
	}

	/// <summary>
	/// Non-chat messages are always shown. Chat messages are shown unless BlockList.IsFriend
	/// returns true for the sender. A valid message has its author normalised before the broadcast.
	/// </summary>
	private void DisplayMessage(MessageBase message)
	{
		bool shouldShow = false;
		if (!(message is IChatMessage))
		{
			shouldShow = true;
		}
		else if (!this.BlockList.IsFriend(((IChatMessage)message).DisplayName()))
		{
			shouldShow = true;
		}
		if (shouldShow)
		{
			if (message.IsValid())
			{
				message.ChangeAuthor(this.ChatChannels.Normalize(message.GetAuthor()));
			}
			this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_RAW_DATA, message);
		}
		// Runs whether or not the message was shown. A ChatLine makes sure its sender has a
		// private channel and marks that contact active.
		if (message is ChatLine)
		{
			ChatLine chatLine = message as ChatLine;
			if (!this.ChannelRegistry.HasPrivateChannel(chatLine.DisplayName()))
			{
				this.ChannelRegistry.AddPrivateChannel(chatLine.DisplayName());
			}
			this.ChatHistory.MarkActive(chatLine.DisplayName());
		}
	}

	/// <summary>
	/// A null label falls back to the text. While offline, the send is captured in a closure and
	/// chained onto pendingSends, and OnSendFailed is hooked to drop the queue on a status change.
	/// </summary>
	public void SendMessage(string text, string label, ChatChannel channel)
	{
		if (label == null)
		{
			label = text;
		}
		if (this.IsConnected())
		{
			this.SendToChannel(text, label, channel);
		}
		else
		{
			this.pendingSends += delegate()
			{
				this.SendToChannel(text, label, channel);
			};
			this.registry.SubscribeStatusChanged(new EventHandler(this.OnSendFailed));
		}
	}

	/// <summary>
	/// Throws if the channel is not in the registry; otherwise records its name as joined and makes
	/// it current.
	/// </summary>
	public void JoinChannel(ChatChannel channel)
	{
		if (!this.ChannelRegistry.Contains(channel))
		{
			throw new Exception("Cannot select activity that is not in the list");
		}
		this.joinedChannelName = channel.GetName();
		this.SetCurrentChannel(channel);
	}

	/// <summary>
	/// Clearing the joined name lets CHAT_OPENED pick a channel again.
	/// </summary>
	public void LeaveChannel()
	{
		this.joinedChannelName = null;
	}

	public void ShowNotice(string text)
	{
		this.ShowStatusMessage(text);
	}

	public void RefreshCurrentChannel()
	{
		this.SetCurrentChannel(this.ChannelRegistry.GetCurrentChannel());
	}

	public void PublishEntry(MessageBase message)
	{
		MessageLog.GetInstance().Record(message);
	}

	public void AddRecentContact(string name, string text)
	{
		ChatMessage2 contact = new ChatMessage2(name, text);
		this.ChatHistory.AddContact(contact);
		if (!this.ChannelRegistry.HasPrivateChannel(name))
		{
			this.ChannelRegistry.AddPrivateChannel(name);
		}
	}

	/// <summary>
	/// The join completes asynchronously in OnChannelJoined, which makes the channel current and
	/// flushes pending sends.
	/// </summary>
	public void EnsureChannel(string name, ChatColourKey colourKey, string password)
	{
		this.ChannelRegistry.JoinChannel(name, colourKey, password, new Action<JoinedChatChannel>(this.OnChannelJoined));
	}

	/// <summary>
	/// If the removed channel was the joined one, the view is told to clear. If it was current
	/// (names compared ignoring case), selection moves forward and skips it. The notice uses the
	/// released channel's name and colour.
	/// </summary>
	public void RemoveChannel(string name, ChatColourKey colourKey)
	{
		if (name == this.joinedChannelName)
		{
			this.LeaveChannel();
			this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_RECENTS_ACTIVITY_CLEARED, null);
		}
		ChatChannel channel = this.ChannelRegistry.FindChannel(name, colourKey);
		this.ChannelRegistry.ReleaseChannel(channel);
		if (this.CurrentChannel.GetName().Equals(name, StringComparison.OrdinalIgnoreCase))
		{
			this.SwitchChannel(true, true);
		}
		this.ShowChannelMessage(Localization.Get("RecentActivityRemovedMessage"), channel.GetName(), channel.GetColourKey());
	}

	/// <summary>
	/// Creates a private channel for the name if there is none, then selects it.
	/// </summary>
	public void SelectChannel(string name)
	{
		if (!this.ChannelRegistry.HasPrivateChannel(name))
		{
			this.ChannelRegistry.AddPrivateChannel(name);
		}
		this.SetCurrentChannel(this.ChannelRegistry.FindChannel(name, ChatColourKey.Private));
	}

	internal void SelectSavedChannel()
	{
		this.SetCurrentChannel(this.ChannelRegistry.GetSecondaryChannel());
	}

	internal void SelectDefaultChannel()
	{
		this.SetCurrentChannel(this.ChannelRegistry.GetDefaultChannel());
	}

	/// <summary>
	/// Virtual so a subclass can change focus handling. By default it enables or disables focus to
	/// match isFocused.
	/// </summary>
	protected virtual void OnViewToggled()
	{
		if (this.isFocused)
		{
			this.EnableFocus();
		}
		else
		{
			this.DisableFocus();
		}
	}

	/// <summary>
	/// Saves the shortcut mode before narrowing it to all but Esc. DisableFocus restores it and
	/// runs the same steps in reverse order.
	/// </summary>
	private void EnableFocus()
	{
		this.view.BubbleTargetedDispatch(ContentKey.ContentKind.CHAT_FOCUS_ENABLE, null);
		this.previousShortCutMode = this.ScreenService.GetShortCutMode();
		this.ScreenService.SetShortCutMode(ShortCutMode.AllExceptEsc);
		this.UpdateFocusElements();
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_FOCUS_ENABLE, null);
		this.ApplyMaximized();
	}

	private void DisableFocus()
	{
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_FOCUS_DISABLE, null);
		this.UpdateFocusElements();
		this.ApplyMaximized();
		this.ScreenService.SetShortCutMode(this.previousShortCutMode);
		this.view.BubbleTargetedDispatch(ContentKey.ContentKind.CHAT_FOCUS_DISABLE, null);
	}

	/// <summary>
	/// The listener removes itself, so WorldSwitcher loads only on the first world switch after
	/// injection.
	/// </summary>
	protected void OnWorldSwitch(WorldSwitchMode mode)
	{
		this.WorldSwitcher.Load(this.ServiceRequests);
		this.WorldSwitchNotifier.RemoveWorldSwitchListener(new Action<WorldSwitchMode>(this.OnWorldSwitch));
	}

	/// <summary>
	/// Rejoins stored channels, re-ensures the platoon and clan channels by name, then swaps itself
	/// for OnDisconnected so the next status event handles a drop.
	/// </summary>
	protected virtual void OnConnected(object sender, EventArgs e)
	{
		this.ChannelRegistry.RejoinChannels(new Action(this.OnChannelsRejoined));
		if (this.GetPlatoonChannel() != null)
		{
			this.EnsureChannel(this.GetPlatoonChannel(), ChatColourKey.Platoon, null);
		}
		if (this.GetClanChannel() != null)
		{
			this.EnsureChannel(this.GetClanChannel(), ChatColourKey.Clan, null);
		}
		this.registry.GetStatusEvent().Add(new EventHandler(this.OnDisconnected));
		this.registry.GetReceivedEvent().Remove(new EventHandler(this.OnConnected));
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_RECENTS_CLEARED, null);
	}

	/// <summary>
	/// Clears the selection and the view, re-arms OnConnected, and schedules ReconnectNextFrame
	/// through TaskRunner.
	/// </summary>
	protected virtual void OnDisconnected(object sender, EventArgs e)
	{
		this.SetCurrentChannel(null);
		this.ResetChatView();
		this.registry.GetReceivedEvent().Add(new EventHandler(this.OnConnected));
		this.registry.GetStatusEvent().Remove(new EventHandler(this.OnDisconnected));
		TaskRunner.Instance.Run(this.ReconnectNextFrame());
		this.ShowStatus("ChatMenuResetEmotes");
	}

	/// <summary>
	/// Trimming first drops whitespace-only input. A leading slash sends the rest to the command
	/// router; for example, "/help x" arrives there as "help x".
	/// </summary>
	internal void HandleInput(string text)
	{
		text = text.Trim();
		if (text != string.Empty)
		{
			if (text.StartsWith("/"))
			{
				this.CommandRouter.HandleInput(text.Substring(1));
			}
			else
			{
				this.SendMessage(text, null, null);
			}
		}
	}

	internal void OpenChannel(string name)
	{
		this.SetSocialViewOpen(true);
		this.SelectChannel(name);
	}

	/// <summary>
	/// Every change of current channel goes through here so the view hears of it. A null channel
	/// clears the selection.
	/// </summary>
	internal void SetCurrentChannel(ChatChannel channel)
	{
		this.CurrentChannel = channel;
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_CURRENT_RECENT_ACTIVITY, channel);
	}

	/// <summary>
	/// These three helpers only record into MessageLog. Display follows through the log's listener.
	/// </summary>
	internal void ShowStatus(string text)
	{
		MessageLog.GetInstance().Record(new ColouredMessage(text));
	}

	internal void ShowStatusMessage(string text)
	{
		MessageLog.GetInstance().Record(new AnsiChatText(text));
	}

	internal void ShowChannelMessage(string text, string channelName, ChatColourKey colourKey)
	{
		MessageLog.GetInstance().Record(new ChatChannelMessage(text, channelName, colourKey));
	}

	/// <summary>
	/// If the closed channel was current, selection moves forward and skips it.
	/// </summary>
	internal void CloseChannel(ChatChannel channel)
	{
		this.ChannelRegistry.ReleaseChannel(channel);
		if (this.CurrentChannel == channel)
		{
			this.SwitchChannel(true, true);
		}
	}

	/// <summary>
	/// Returns the logged messages copied into an array.
	/// </summary>
	internal MessageBase[] GetOpenChannels()
	{
		return MessageLog.GetInstance().GetMessages().ToArray();
	}

	/// <summary>
	/// Calls ClearCache before executing. Failures go to OnBanCheckFailed, not to the callback.
	/// </summary>
	protected void RequestClanInfo(Action<SquadRoster> callback)
	{
		ClanInfoRequest4 clanInfoRequest = ((IServiceRequestFactory)this.RequestFactory).Create<ClanInfoRequest4>();
		clanInfoRequest.ClearCache();
		clanInfoRequest.SetAnswer(new ServiceAnswer<SquadRoster>(callback, new Action<ServiceBehaviour>(this.OnBanCheckFailed))).Execute();
	}

	/// <summary>
	/// Ignored while offline. For a group roster with no primary channel, it joins when at least
	/// two members hold a role (1 means no join, 2 means join). If the owner differs from the
	/// stored platoon name, the old channel is closed and the same rule applies. Joining also
	/// requires readiness. A non-group roster clears the stored name and closes that channel.
	/// </summary>
	protected void OnClanInfoReceived(SquadRoster roster)
	{
		if (!this.registry.IsOnline())
		{
			return;
		}
		ChatChannel platoonChannel = this.ChannelRegistry.GetPrimaryChannel();
		if (roster.IsGroup())
		{
			bool shouldJoin = false;
			if (platoonChannel == null)
			{
				shouldJoin = (roster.CountRoledMembers() >= 2);
			}
			else if (roster.OwnerName() != this.GetPlatoonChannel())
			{
				this.CloseChannel(platoonChannel);
				platoonChannel = null;
				shouldJoin = (roster.CountRoledMembers() >= 2);
			}
			this.SetPlatoonChannel(roster.OwnerName());
			if (shouldJoin && this.IsDependencyReady())
			{
				this.ChannelRegistry.JoinChannel(roster.OwnerName(), ChatColourKey.Platoon, null, new Action<JoinedChatChannel>(this.OnChannelJoined));
			}
		}
		else if (this.GetPlatoonChannel() != null)
		{
			this.SetPlatoonChannel(null);
			if (platoonChannel != null)
			{
				this.CloseChannel(platoonChannel);
			}
		}
	}

	internal bool HasSelectedChannel()
	{
		return this.ChannelRegistry.GetPrimaryChannel() != null;
	}

	internal bool HasSecondaryChannel()
	{
		return this.ChannelRegistry.GetSecondaryChannel() != null;
	}

	internal int GetChannelCount()
	{
		return this.ChannelRegistry.GetChannelCount();
	}

	/// <summary>
	/// Returns false before OnDependenciesInjected builds the registry.
	/// </summary>
	internal bool IsConnected()
	{
		return this.registry != null && this.registry.IsOnline();
	}

	internal bool IsLoggedIn()
	{
		return this.registry != null && this.registry.HasActiveSession();
	}

	/// <summary>
	/// Runs once the channel registry has initialised. It requests the roster, marks itself ready,
	/// replays the log to an attached view, then fetches clan info, whose failure is only logged.
	/// </summary>
	protected virtual void OnSocialReady()
	{
		if (this.view != null && this.IsConnected())
		{
			this.RefreshCurrentChannel();
			if (this.CurrentChannel == null)
			{
				this.ShowStatus(Localization.Get("ChatMenuRestored"));
			}
		}
		this.RequestClanInfo(new Action<SquadRoster>(this.OnClanInfoReceived));
		this.SetDependencyReady(true);
		if (this.view != null)
		{
			// The replay calls DisplayMessage directly, so it skips the muted-channel check in
			// OnMessageReceived.
			foreach (MessageBase message in MessageLog.GetInstance().GetMessages())
			{
				this.DisplayMessage(message);
			}
		}
		((IServiceRequestFactory)this.RequestFactory).Create<ClanInfoRequest6>().SetAnswer(new ServiceAnswer<ClanInfo>(new Action<ClanInfo>(this.OnClanInfoLoaded), delegate(ServiceBehaviour behaviour)
		{
			SocialErrorCode commonError = (SocialErrorCode)behaviour.errorCode;
			Utility.Console.LogError("Could not get ClanInfo from platoon chat: " + StringTableBase<StringTable>.Instance.GetString(commonError.ToString()), true);
		})).Execute();
	}

	/// <summary>
	/// The registry decides the order. forward sets the direction and skipCurrent excludes the
	/// current channel.
	/// </summary>
	internal void SwitchChannel(bool forward, bool skipCurrent)
	{
		this.SetCurrentChannel(this.ChannelRegistry.GetNextChannel(this.CurrentChannel, skipCurrent, forward));
	}

	/// <summary>
	/// With no stored clan, it ensures the new channel only if there is no secondary channel. With
	/// a different stored clan, it removes the secondary channel as Clan, then ensures the new one
	/// unless it is null. The name is stored in every case; for example, going from A to B removes
	/// A's channel and ensures B.
	/// </summary>
	internal void SetClanName(string clanName)
	{
		if (this.GetClanChannel() == null)
		{
			if (!this.HasSecondaryChannel())
			{
				this.EnsureChannel(clanName, ChatColourKey.Clan, null);
			}
		}
		else if (this.GetClanChannel() != clanName)
		{
			if (this.HasSecondaryChannel())
			{
				this.RemoveChannel(this.ChannelRegistry.GetSecondaryChannel().GetName(), ChatColourKey.Clan);
			}
			if (clanName != null)
			{
				this.EnsureChannel(clanName, ChatColourKey.Clan, null);
			}
		}
		this.SetClanChannel(clanName);
	}

	/// <summary>
	/// Both this and OnChannelDeselected reset ChatState and minimise the view when one is
	/// attached.
	/// </summary>
	internal virtual void OnChannelRemoved(ChatChannel channel)
	{
		this.ChatState.Reset();
		if (this.view != null)
		{
			this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_MINIMIZE, null);
		}
	}

	internal virtual void OnChannelDeselected()
	{
		this.ChatState.Reset();
		if (this.view != null)
		{
			this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_MINIMIZE, null);
		}
	}

	/// <summary>
	/// Persists the new state as 1 or 0 under the key that ReadMinimizedPreference reads.
	/// </summary>
	private void ToggleMaximized()
	{
		this.isMaximized = !this.isMaximized;
		this.ApplyMaximized();
		PlayerPrefs.SetInt("chat_maximized", (!this.isMaximized) ? 0 : 1);
	}

	private void ApplyMaximized()
	{
		if (this.isMaximized)
		{
			this.view.Maximize();
		}
		else
		{
			this.view.Minimize();
		}
	}

	/// <summary>
	/// Shows or hides the focus-only elements. In end-battle mode the style is then reapplied.
	/// </summary>
	private void UpdateFocusElements()
	{
		foreach (GameObject gameObject in this.view.enabledElementsOnFocus)
		{
			gameObject.SetActive(this.isFocused);
		}
		if (this.currentMode == ChatScreenMode.EndBattle)
		{
			this.view.ApplyEndBattleStyle();
		}
	}

	/// <summary>
	/// Callback of RejoinChannels: reselects the current channel, runs queued sends once, then
	/// clears the queue.
	/// </summary>
	private void OnChannelsRejoined()
	{
		this.RefreshCurrentChannel();
		if (this.pendingSends != null)
		{
			this.pendingSends();
			this.pendingSends = null;
		}
		this.ShowStatus("ChatMenuCleared");
	}

	/// <summary>
	/// Yields once, so the call happens on the frame after OnDisconnected.
	/// </summary>
	private IEnumerator ReconnectNextFrame()
	{
		yield return null;
		this.registry.SubscribeStatusChanged(null);
	}

	private void ResetChatView()
	{
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_RESET, Localization.Get("ChatAlertMenuCleared"));
	}

	/// <summary>
	/// Drops every queued send without retrying and shows a status line.
	/// </summary>
	private void OnSendFailed(object sender, EventArgs e)
	{
		this.pendingSends = null;
		this.ShowStatus(StringTableBase<StringTable>.Instance.GetString("ApiCleared"));
	}

	/// <summary>
	/// With no explicit channel: an empty registry shows a tip and returns, a missing current
	/// channel throws, and otherwise the current channel is used. The weak-action callback records
	/// the sent line locally with the target flags and plays a cue.
	/// </summary>
	private void SendToChannel(string text, string label, ChatChannel channel)
	{
		if (channel == null)
		{
			if (this.ChannelRegistry.GetChannelCount() == 0)
			{
				this.ShowStatus(StringTableBase<StringTable>.Instance.GetString("TipsNonSelected"));
				return;
			}
			if (this.CurrentChannel == null)
			{
				throw new Exception("Shouldn't be Public activity, but cached recent activity is null");
			}
			channel = this.CurrentChannel;
		}
		channel.Send(new WhisperChatMessageData(text, label, channel.GetName(), channel.GetColourKey()), new WeakAction<WhisperChatMessageData>(delegate(WhisperChatMessageData data)
		{
			SimpleRequest obj = new SimpleRequest(MessageBase.GetLocalUsername(), this.targetFlags.IsSecondary, this.targetFlags.IsPrimary, this.targetFlags.IsTertiary, data.Text, false, data.GetChannelName(), data.GetColourKey());
			this.PublishEntry(obj);
			this.ViewManager.PlayCueThree();
		}));
	}

	/// <summary>
	/// Swaps itself for OnDisconnected, then initialises channels. Pending sends run only if at
	/// least one channel exists; otherwise they stay queued.
	/// </summary>
	private void OnFirstConnected(object sender, EventArgs e)
	{
		this.registry.GetStatusEvent().Add(new EventHandler(this.OnDisconnected));
		this.registry.GetReceivedEvent().Remove(new EventHandler(this.OnFirstConnected));
		this.ChannelRegistry.Initialise(delegate()
		{
			this.OnSocialReady();
			this.ShowStatus(Localization.Get("Reconnection"));
			if (this.pendingSends != null && this.GetChannelCount() > 0)
			{
				this.pendingSends();
				this.pendingSends = null;
			}
		});
	}

	private void OnClanInfoLoaded(ClanInfo clanInfo)
	{
		if (clanInfo != null)
		{
			this.SetClanName(clanInfo.ClanName);
		}
	}

	private void OnBanCheckFailed(ServiceBehaviour behaviour)
	{
		SocialErrorCode commonError = (SocialErrorCode)behaviour.errorCode;
		Utility.Console.LogError("Could not check if platoon was banned: " + StringTableBase<StringTable>.Instance.GetString(commonError.ToString()), true);
	}

	/// <summary>
	/// Same setup as OnFirstConnected for a registry that is already online, without the status
	/// line or the flush.
	/// </summary>
	private void OnAlreadyConnected()
	{
		this.registry.GetStatusEvent().Add(new EventHandler(this.OnDisconnected));
		this.registry.GetReceivedEvent().Remove(new EventHandler(this.OnFirstConnected));
		this.ChannelRegistry.Initialise(new Action(this.OnSocialReady));
	}

	/// <summary>
	/// On failure the callback still receives all-false flags before the error is reported.
	/// </summary>
	private void RequestTargetFlags(Action<TargetFlags> callback)
	{
		this.ServiceRequests.Create<TargetFlagsRequest>().SetAnswer(new ServiceAnswer<TargetFlags>(callback, delegate(ServiceBehaviour behaviour)
		{
			callback(new TargetFlags(false, false, false));
			this.OnRequestError(behaviour);
		})).Execute();
	}

	private void OnRequestError(ServiceBehaviour behaviour)
	{
		ErrorReporter.Report(behaviour.errorTitle, behaviour.errorBody, null, null);
		Utility.Console.LogError(behaviour.errorTitle + " - " + behaviour.errorBody, true);
	}

	/// <summary>
	/// Makes the joined channel current, clears the joined name and the view's recents, posts a
	/// notice, then runs pending sends once.
	/// </summary>
	private void OnChannelJoined(JoinedChatChannel channel)
	{
		this.SetCurrentChannel(channel);
		this.LeaveChannel();
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_RECENTS_ACTIVITY_CLEARED, null);
		this.ShowChannelMessage(Localization.Get("ChannelBroadcastMessageBan"), channel.GetName(), channel.GetColourKey());
		if (this.pendingSends != null)
		{
			this.pendingSends();
			this.pendingSends = null;
		}
	}

	/// <summary>
	/// Looks the channel up by name and ignores unknown or muted channels. The entry path is
	/// formatted into the localised template.
	/// </summary>
	private void OnResourceCaptured(ResourceEntry entry)
	{
		string channelName = entry.name;
		ChatChannel channel = this.ChannelRegistry.FindChannelByName(channelName);
		if (channel == null || channel.IsMuted())
		{
			return;
		}
		string text = entry.path;
		if (this.ShouldBroadcast(channel))
		{
			MessageLog.GetInstance().Record(new ChatChannelMessage(string.Format(Localization.Get("MesChannelBroadcastPrefix"), text, Localization.Get("ChannelBroadcastMessageCBT")), channel.GetName(), channel.GetColourKey()));
		}
	}

	/// <summary>
	/// Throws for None, Private and unknown kinds. Public and both battle kinds give false;
	/// Platoon, Custom and Clan give true.
	/// </summary>
	private bool ShouldBroadcast(ChatChannel channel)
	{
		if (!this.broadcastCaptures)
		{
			return false;
		}
		switch (channel.GetColourKey())
		{
		case ChatColourKey.None:
		case ChatColourKey.Private:
			throw new Exception("Capture beacon should not be broadcasted to this channel: " + channel.GetColourKey());
		case ChatColourKey.Public:
		case ChatColourKey.Battle:
		case ChatColourKey.BattleTeam:
			return false;
		case ChatColourKey.Platoon:
		case ChatColourKey.Custom:
		case ChatColourKey.Clan:
			return true;
		default:
			throw new ArgumentOutOfRangeException("Unknown channel type: " + channel.GetColourKey());
		}
	}

	/// <summary>
	/// Same flow as OnResourceCaptured, taking the channel from the pair's key and the text from
	/// its value, with a different suffix.
	/// </summary>
	private void OnNamedCapture(NamePair pair)
	{
		string channelName = pair.Key;
		ChatChannel channel = this.ChannelRegistry.FindChannelByName(channelName);
		if (channel == null || channel.IsMuted())
		{
			return;
		}
		string text = pair.Value;
		if (this.ShouldBroadcast(channel))
		{
			MessageLog.GetInstance().Record(new ChatChannelMessage(string.Format(Localization.Get("MesChannelBroadcastPrefix"), text, Localization.Get("ChannelBroadcastMessageLC")), channel.GetName(), channel.GetColourKey()));
		}
	}

	private void OnClanBan(SocialPlayerBanStatusResult result)
	{
		this.SetClanName(result.ClanName);
	}

	/// <summary>
	/// Minimises the view, then re-sends the current channel to it.
	/// </summary>
	private void OnLocalize()
	{
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_MINIMIZE, null);
		this.view.DeepBroadcast(ContentKey.ContentKind.CHAT_CURRENT_RECENT_ACTIVITY, this.CurrentChannel);
	}

	/// <summary>
	/// Fixed at construction; read only by ShouldBroadcast.
	/// </summary>
	private readonly bool broadcastCaptures;

	public ClanSearchContext ChatState;

	/// <summary>
	/// Set only through SetCurrentChannel; null after a disconnect.
	/// </summary>
	protected ChatChannel CurrentChannel;

	protected bool IsReady;

	private ChatView view;

	private IMessageRegistry registry;

	/// <summary>
	/// Chain of deferred sends. Each flush invokes all of them in order and then sets the field to
	/// null.
	/// </summary>
	private Action pendingSends;

	private TargetFlags targetFlags;

	private BrawlModel captureEvents;

	private BrawlModel clanEvents;

	private bool isFocused;

	private bool isMaximized;

	private string joinedChannelName;

	/// <summary>
	/// Focus state saved by SocialViewDisabled for SocialViewEnabled.
	/// </summary>
	private bool focusBeforeDisable;

	protected ChatScreenMode currentMode;

	/// <summary>
	/// Starts at AllShortCuts, so a DisableFocus before any EnableFocus restores full shortcuts.
	/// </summary>
	private ShortCutMode previousShortCutMode = ShortCutMode.AllShortCuts;

	/// <summary>
	/// Stored channel names, not channels. OnConnected re-ensures channels from these.
	/// </summary>
	private string platoonChannel;

	private string clanChannel;

	private ShortCutService screenService;

	private ChatCommandHandler commandRouter;

	private FriendsServiceBase blockList;

	private ChatChannelRegistry channelRegistry;

	private RecentContactService chatHistory;

	private MessageBusFactory socialContext;

	private IServiceRequestFactory serviceRequests;

	private RemoteFlag worldSwitcher;

	private WorldSwitchService worldSwitchNotifier;

	private TextNormalizer chatChannels;

	private ServiceDispatcher notifications;

	private CaptureEventBroker eventSubscriptions;

	private AudioEventPoster viewManager;

	private ConfigEventBroker progressTracker;

	private ServiceContainer requestFactory;

	private ClanQueryService clanSubscriptions;

	/// <summary>
	/// Read through IsDependencyReady and set only by OnSocialReady.
	/// </summary>
	private bool dependencyReady = false;

	private static ChatColours sharedColours;
}
