/*
 * Moves a player from the lobby toward a battle. CheckQuitPenalty may ask about a quit penalty.
 * StartMatchmaking subscribes to lobby events and fetches brawl settings, then OnBrawlReceived
 * sends a match request built from the squad. Its answer, OnLobbyGroupUpdated, subscribes for
 * session data, which starts LoadBattle. Two flags hold the shared state: isMatchmaking marks a
 * joined lobby group, and isCancelled silences late callbacks of an abandoned attempt.
 * StopMatchmaking is the common teardown: it disposes lobby listeners, restores shortcuts, fires
 * onCleanup and sends NotReady.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Authentication;
using LobbyServiceLayer;
using Services.Web.Photon;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;
using Utility;



internal sealed class MatchmakingController : IWaitForFrameworkDestruction, IInjectionListener
{
	/// <summary>
	/// Every dependency arrives by property injection behind a private getter.
	/// OnDependenciesInjected already reads FrameworkEventsFactory, so injection must finish before
	/// it runs.
	/// </summary>
	[Inject]
	internal PlatformInfo Session
	{
		private get
		{
			return this.session;
		}
		set
		{
			this.session = value;
		}
	}
	
	[Inject]
	public CommandBuilder Builder
	{
		private get
		{
			return this.builder;
		}
		set
		{
			this.builder = value;
		}
	}
	
	/// <summary>
	/// Typed as ConfigService but cast to IServiceRequestFactory wherever lobby requests are
	/// created; the cast throws if the injected object lacks that interface.
	/// </summary>
	[Inject]
	internal ConfigService LobbyRequestFactory
	{
		private get
		{
			return this.lobbyRequestFactory;
		}
		set
		{
			this.lobbyRequestFactory = value;
		}
	}
	
	[Inject]
	internal IListenerFactory MatchEventsFactory
	{
		private get
		{
			return this.matchEventsFactory;
		}
		set
		{
			this.matchEventsFactory = value;
		}
	}
	
	[Inject]
	internal IServiceRequestFactory WebRequestFactory
	{
		private get
		{
			return this.webRequestFactory;
		}
		set
		{
			this.webRequestFactory = value;
		}
	}
	
	[Inject]
	internal EventRelay BattleSetup
	{
		private get
		{
			return this.battleSetup;
		}
		set
		{
			this.battleSetup = value;
		}
	}
	
	[Inject]
	internal GameModeSelector GameModeProvider
	{
		private get
		{
			return this.gameModeProvider;
		}
		set
		{
			this.gameModeProvider = value;
		}
	}
	
	[Inject]
	internal ProfileStore TeamSizeProvider
	{
		private get
		{
			return this.teamSizeProvider;
		}
		set
		{
			this.teamSizeProvider = value;
		}
	}
	
	[Inject]
	internal GameSessionState ScreenController
	{
		private get
		{
			return this.screenController;
		}
		set
		{
			this.screenController = value;
		}
	}
	
	[Inject]
	internal LoadingScreenPresenter LoadingIndicator
	{
		private get
		{
			return this.loadingIndicator;
		}
		set
		{
			this.loadingIndicator = value;
		}
	}
	
	[Inject]
	internal avc ConnectionService
	{
		private get
		{
			return this.connectionService;
		}
		set
		{
			this.connectionService = value;
		}
	}
	
	[Inject]
	internal ClanQueryService FrameworkEventsFactory
	{
		private get
		{
			return this.frameworkEventsFactory;
		}
		set
		{
			this.frameworkEventsFactory = value;
		}
	}
	
	/// <summary>
	/// Also cast to IServiceRequestFactory, for roster and ready-state requests.
	/// </summary>
	[Inject]
	internal ServiceContainer ProfileRequestFactory
	{
		private get
		{
			return this.profileRequestFactory;
		}
		set
		{
			this.profileRequestFactory = value;
		}
	}
	
	[Inject]
	internal SessionTaskRunner BattleLoader
	{
		private get
		{
			return this.battleLoader;
		}
		set
		{
			this.battleLoader = value;
		}
	}
	
	/// <summary>
	/// onReady fires only after the lobby group is joined. onCleanup fires on every
	/// StopMatchmaking.
	/// </summary>
	public void AddOnReady(Action a)
	{
		this.onReady += a;
	}
	
	public void RemoveOnReady(Action a)
	{
		this.onReady -= a;
	}
	
	public void AddOnCleanup(Action a)
	{
		this.onCleanup += a;
	}
	
	public void RemoveOnCleanup(Action a)
	{
		this.onCleanup -= a;
	}
	
	/// <summary>
	/// Handlers receive the nonzero QuitterBlockTime, widened to long, when the last game was quit.
	/// </summary>
	public void AddOnBlocked(Action<long> a)
	{
		this.onBlocked += a;
	}
	
	public void RemoveOnBlocked(Action<long> a)
	{
		this.onBlocked -= a;
	}
	
	/// <summary>
	/// Writes 0 for auto-join at startup, so LoadAutoJoin returns false until SaveAutoJoin(true)
	/// runs. The squad subscription made here lasts until OnFrameworkDestroyed.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		this.SaveAutoJoin(false);
		
		this.squadEvents = this.FrameworkEventsFactory.CreateState();
		this.squadEvents.Subscribe<LoadoutChangedEvent, SquadRoster>(new Action<SquadRoster>(this.OnSquadChanged), null);
	}
	
	/// <summary>
	/// Both subscriptions are nulled after disposal, so a later StopMatchmaking does not dispose
	/// lobbyEvents again.
	/// </summary>
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		if (this.lobbyEvents != null)
		{
			this.lobbyEvents.Dispose();
			this.lobbyEvents = null;
		}
		if (this.squadEvents != null)
		{
			this.squadEvents.Dispose();
			this.squadEvents = null;
		}
	}
	
	public bool IsRunning()
	{
		return this.isMatchmaking;
	}
	
	public void CheckQuitPenalty()
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517039726));
		
		this.LoadingIndicator.ShowLoadingScreen(true);
		// Clearing isCancelled is what lets the results of this attempt show errors. Modes outside
		// the three listed skip the penalty check entirely.
		this.isCancelled = false;
		if (this.GetGameMode() == GameModeType.AbsoluteZero || this.GetGameMode() == GameModeType.Ranked || this.GetGameMode() == GameModeType.TeamDeathMatch)
		{
			IServiceRequest serviceRequest = 
				((IServiceRequestFactory)this.LobbyRequestFactory).Create<aai>().SetAnswer(new ServiceAnswer<QuitterInfo>(delegate(QuitterInfo a)
			{
					// Quit with block time 0: auto-join restarts matchmaking, otherwise shortcuts
					// are restored and the chm command runs. Quit with block time 300: shortcuts
					// are restored and onBlocked receives 300. No quit: matchmaking starts.
					if (a.QuitLastGame)
					{
						if (a.QuitterBlockTime == 0)
						{
							if (!this.LoadAutoJoin())
							{
								this.LoadingIndicator.RestoreShortCuts();
								this.Builder.Build<chm>().Execute();
							}
							else
							{
								this.StartMatchmaking();
							}
						}
						else
						{
							this.LoadingIndicator.RestoreShortCuts();
							if (this.onBlocked != null)
							{
								this.onBlocked((long)a.QuitterBlockTime);
							}
						}
					}
					else
					{
						this.StartMatchmaking();
					}
				}, new Action<ServiceBehaviour>(this.OnServiceFailed)));
			serviceRequest.Execute();
		}
		else
		{
			this.StartMatchmaking();
		}
	}
	
	public void JoinLobby(Action a)
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517039694));
		
		this.LoadingIndicator.ShowLoadingScreen(false);
		// Set before the request so pending callbacks of the current attempt stay silent. Success
		// and failure both end in FinishAndInvoke; a failure is reported but still runs the
		// caller's action.
		this.isCancelled = true;
		apn serviceRequest = ((IServiceRequestFactory)this.LobbyRequestFactory).Create<apn>();
		serviceRequest.SetAnswer(new ServiceAnswer(delegate
		{
			this.FinishAndInvoke(a);
		}, delegate(ServiceBehaviour c)
		{
			ErrorReporter.aiwo(c.exceptionThrown);
			this.FinishAndInvoke(a);
		}));
		serviceRequest.Execute();
	}
	
	public void SaveAutoJoin(bool a)
	{
		// Stored as 1 or 0. LoadAutoJoin treats any other value as false, including an absent key,
		// which PlayerPrefs.GetInt reads as 0.
		PlayerPrefs.SetInt(ObfuscatedStrings.GetString(1517039662), (!a) ? 0 : 1);
	}
	
	public bool LoadAutoJoin()
	{
		return PlayerPrefs.GetInt(ObfuscatedStrings.GetString(1517039662)) == 1;
	}
	
	private void OnSquadChanged(SquadRoster a)
	{
		// Only reacts while matchmaking. The new roster is stored at the end in every case, so the
		// branches below still see the previous roster in this.squad.
		if (this.isMatchmaking)
		{
			if (a.IsGroup())
			{
				// Still grouped: only an editable roster is resent to the lobby.
				if (a.CanEdit())
				{
					((IServiceRequestFactory)this.LobbyRequestFactory).Create<IPhotonRequest, SquadRoster>(a).Execute();
				}
			}
			else
			{
				// Left the group mid-queue. The message pair depends on whether the previous
				// roster was editable. JoinLobby stops matchmaking before the dialog appears.
				string text;
				string text2;
				if (this.squad.CanEdit())
				{
					text = Localization.Get(ObfuscatedStrings.GetString(1517039636));
					text2 = Localization.Get(ObfuscatedStrings.GetString(1517040635));
				}
				else
				{
					text = Localization.Get(ObfuscatedStrings.GetString(1517040601));
					text2 = Localization.Get(ObfuscatedStrings.GetString(1517040570));
				}
				this.JoinLobby(delegate
				{
			ErrorReporter2.ShowError(new ErrorDialogData(text, text2), null, false);
				});
			}
		}
		this.squad = a;
	}
	
	private void StartMatchmaking()
	{
		this.LoadingIndicator.ShowLoadingScreen(true);
		// Lobby listeners are built once and reused until StopMatchmaking disposes them. Every
		// call still requests brawl settings.
		if (this.lobbyEvents == null)
		{
			this.lobbyEvents = this.MatchEventsFactory.Create();
			this.lobbyEvents.Subscribe<aii, LobbyStatus>(delegate(LobbyStatus a)
			{
				// Each lobby failure handler sets isCancelled before StopMatchmaking. A late
				// OnLobbyGroupUpdated then returns early, and OnServiceFailed shows no dialog.
				this.isCancelled = true;
				this.StopMatchmaking();
				this.ScreenController.CloseCurrentScreen(true);
				string text2 = ObfuscatedStrings.GetString(1517089068);
				string description = ObfuscatedStrings.GetString(1517040208);
				// HostIsMasterClient swaps both texts; any other status keeps the defaults.
				if (a == LobbyStatus.HostIsMasterClient)
				{
					text2 = ObfuscatedStrings.GetString(1517040187);
					description = ObfuscatedStrings.GetString(1517040144);
				}
				ErrorReporter2.ShowError(new ErrorDialogData(Localization.Get(text2), Localization.Get(description)), null, true);
			}, null);
			this.lobbyEvents.Subscribe<cju, LobbyStatus>(delegate(LobbyStatus a)
			{
				this.isCancelled = true;
				this.StopMatchmaking();
				this.ScreenController.CloseCurrentScreen(true);
				ErrorReporter2.ShowError(new ErrorDialogData(Localization.Get(ObfuscatedStrings.GetString(1517089068)), Localization.Get(ObfuscatedStrings.GetString(1517041143))), null, true);
			}, null);
			this.lobbyEvents.Subscribe<bko, LobbyStatus>(new Action<LobbyStatus>(this.OnJoinFailed), null);
			this.lobbyEvents.Subscribe<IDisposableHandler, LobbyStatus>(new Action<LobbyStatus>(this.OnJoinRejected), null);
			this.lobbyEvents.Subscribe<wp, LobbyServiceLayer.Host, NetworkConfig>(delegate(LobbyServiceLayer.Host a, NetworkConfig b)
			{
				string hostAddress = a.hostAddress;
				// Null and empty addresses get different log text and the same report. In both
				// cases the hosting command below still runs with the received address and port.
				if (string.IsNullOrEmpty(hostAddress))
				{
					string text = ObfuscatedStrings.GetString(1517040538);
					if (hostAddress != null)
					{
						Utility.Console.LogError(string.Format(ObfuscatedStrings.GetString(1517040464), text, hostAddress), true);
					}
					else
					{
						Utility.Console.LogError(string.Format(ObfuscatedStrings.GetString(1517040443), text), true);
					}
					Dictionary<string, string> fields = new Dictionary<string, string>
					{
						{
							ObfuscatedStrings.GetString(1517040414),
							hostAddress
						}
					};
					ErrorReporter.Report(text, null, null, fields);
				}
				WeaponActionRequest startHosting = new WeaponActionRequest(hostAddress, a.hostPort, b);
				this.Builder.Build<WeaponActionCommand>().Inject(startHosting).Execute();
			}, null);
			// Two parameterless events forward to NotifyConnectionStarted and
			// NotifyConnectionStopped.
			this.lobbyEvents.Subscribe<tu>(new Action(this.NotifyConnectionStarted), null);
			this.lobbyEvents.Subscribe<rq>(new Action(this.NotifyConnectionStopped), null);
		}
		// The brawl answer supplies the version number for the match request. A failure is logged,
		// then handled like any other service failure.
		BrawlRequest serviceRequest = 
			this.WebRequestFactory.Create<BrawlRequest>();
			serviceRequest.SetAnswer(new ServiceAnswer<GetBrawlRequestResult>(delegate(GetBrawlRequestResult a)
		{
			this.OnBrawlReceived(a);
		}, delegate(ServiceBehaviour b)
		{
			LogBrawlRequestFailed(b);
			this.OnServiceFailed(b);
		}));
		serviceRequest.Execute();
	}
	
	private void OnBrawlReceived(GetBrawlRequestResult a)
	{
		// Built from the stored roster, team size, mode, player count and edit rights. A
		// three-member group requests 3 players; a solo player requests 1.
		MatchSetup parameters = new MatchSetup(this.squad, this.GetTeamSize(), this.GetGameMode(), this.GetRequestedPlayers(), this.squad.CanEdit(), a.BrawlParameters.VersionNumber);
		IServiceRequest serviceRequest = 
			((IServiceRequestFactory)this.LobbyRequestFactory).Create<ICreateMatchRequest, MatchSetup>(parameters).SetAnswer(new ServiceAnswer<int>(new Action<int>(this.OnLobbyGroupUpdated), new Action<ServiceBehaviour>(this.OnServiceFailed)));
        serviceRequest.Execute();
	}
	
	private void NotifyConnectionStarted()
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517040396));
		this.ConnectionService.rru();
	}
	
	private void NotifyConnectionStopped()
	{
		this.ConnectionService.rrv();
	}
	
	internal void SendPresence(bool a)
	{
		uq serviceRequest = ((IServiceRequestFactory)this.LobbyRequestFactory).Create<uq>();
		serviceRequest.Inject(a);
		// The only callback reads the ServiceBehaviour's exception. It sends apn, reports the
		// exception, stops matchmaking, closes the screen and shows the error.
		serviceRequest.SetAnswer(new ServiceAnswer(delegate(ServiceBehaviour c)
		{
			((IServiceRequestFactory)this.LobbyRequestFactory).Create<apn>().Execute();
			ErrorReporter.aiwo(c.exceptionThrown);
			this.StopMatchmaking();
			this.ScreenController.CloseCurrentScreen(true);
			ErrorReporter2.ShowError(c);
		}));
		serviceRequest.Execute();
	}
	
	private void OnSessionDataReceived(SessionDataBundle a)
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517040383));
		// Set before loading so the lobbyEvents completion handler, if it fires, tears down
		// without the matchmaking-ended error.
		this.isCancelled = true;
		this.isMatchmaking = false;
		TaskRunner.Instance.Run(this.LoadBattle(a));
	}
	
	private IEnumerator LoadBattle(SessionDataBundle a)
	{
		// Nothing below runs until the PrepareSession enumerator finishes under the task runner.
		// The ranked flag passed on is true only for GameModeType.Ranked.
		yield return this.BattleLoader.PrepareSession(a);
		((IServiceRequestFactory)this.LobbyRequestFactory).Create<apn>().Execute();
		this.ScreenController.CloseCurrentScreen(true);
		this.ScreenController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		this.BattleSetup.Raise(a);
		LobbyRoomOptions data = new LobbyRoomOptions(a.playerData.mapName, a.playerData.gameMode == GameModeType.Ranked, a.playerData.gameMode);
		this.Builder.Build<StartSessionCommand>().Inject(data).Execute();
		yield break;
	}
	
	private void OnLobbyGroupUpdated(int a)
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517040354));
		// If the flow was cancelled while the match request was pending, only shortcuts are
		// restored and nothing is subscribed.
		if (this.isCancelled)
		{
			this.LoadingIndicator.RestoreShortCuts();
			return;
		}
		this.ConnectionService.rro();
		this.ConnectionService.rsb(a);
		// A session-data failure reports, tears down and shows a dialog without setting
		// isCancelled.
		this.lobbyEvents.Subscribe<cmb, SessionDataBundle>(new Action<SessionDataBundle>(this.OnSessionDataReceived), delegate(Exception b)
		{
			ErrorReporter.aiwo(new Exception(ObfuscatedStrings.GetString(1517040321) + b));
			this.StopMatchmaking();
			this.ScreenController.CloseCurrentScreen(true);
			ErrorDialogData data = new ErrorDialogData(Localization.Get(ObfuscatedStrings.GetString(1517089068)), Localization.Get(ObfuscatedStrings.GetString(1517040285)));
		   ErrorReporter2.ShowError(data, null, true);
		});
		// When the listener completes, teardown always runs. The error shows only if nothing set
		// isCancelled first, such as session arrival or a failure handler.
		this.lobbyEvents.AddCompleted(delegate
		{
			this.StopMatchmaking();
			if (!this.isCancelled)
			{
				ErrorDialogData data = new ErrorDialogData(Localization.Get(ObfuscatedStrings.GetString(1517089068)), Localization.Get(ObfuscatedStrings.GetString(1517041025)));
			   ErrorReporter2.ShowError(data, null, true);
			}
		});
		if (this.onReady != null)
		{
			this.onReady();
		}
		// Ready is sent after onReady; StopMatchmaking later sends NotReady.
		this.UpdateReadyState(true);
		this.LoadingIndicator.RestoreShortCuts();
		this.isMatchmaking = true;
	}
	
	private void UpdateReadyState(bool a)
	{
		// Fetches the current roster first and sends a ready state only for groups; solo players
		// send nothing. Errors are only reported.
		this.RequestSquad(delegate(SquadRoster apply)
		{
			if (apply.IsGroup())
			{
				string loginNameOrEmail = User.Instance().Username;
                LobbyPlayer.PlayerReadyState state;
				if (a)
				{
					state = LobbyPlayer.PlayerReadyState.Ready;
				}
				else
				{
					state = LobbyPlayer.PlayerReadyState.NotReady;
				}
				LoadoutRequestData parameters = new LoadoutRequestData(loginNameOrEmail, state);
				((IServiceRequestFactory)this.ProfileRequestFactory).Create<IRequestPayload, LoadoutRequestData>(parameters).SetAnswer(new ServiceAnswer(new Action<ServiceBehaviour>(this.ReportServiceError))).Execute();
			}
		});
	}
	
	private void RequestSquad(Action<SquadRoster> a)
	{
		((IServiceRequestFactory)this.ProfileRequestFactory).Create<ClanInfoRequest4>().SetAnswer(new ServiceAnswer<SquadRoster>(a, new Action<ServiceBehaviour>(this.ReportServiceError))).Execute();
	}
	
	private void ReportServiceError(ServiceBehaviour a)
	{
		ErrorReporter.aiwo(a.exceptionThrown);
	}
	
	private void OnServiceFailed(ServiceBehaviour a)
	{
		// Reports the failure, calls rrp and closes the screen, even when cancelled. Only an
		// uncancelled flow shows the dialog, whose action reopens BattleCountdown while the other
		// choice does nothing.
		ErrorReporter.Report(ObfuscatedStrings.GetString(1517040257), a.exceptionThrown.ToString(), null, null);
		this.ConnectionService.rrp();
		this.ScreenController.CloseCurrentScreen(true);
		if (!this.isCancelled)
		{
			string title = Localization.Get(ObfuscatedStrings.GetString(1517089068));
			string description = Localization.Get(ObfuscatedStrings.GetString(1517089048));
			string shortCustomImageKey = Localization.Get(ObfuscatedStrings.GetString(1517078120));
			string longCustomImageKey = Localization.Get(ObfuscatedStrings.GetString(1517074627));
			Action functionality = delegate
			{
				this.ScreenController.ShowScreen(GuiScreens.BattleCountdown);
			};
			ErrorDialogData data = new ErrorDialogData(title, description, shortCustomImageKey, longCustomImageKey, functionality, new Action(DoNothing));
	       ErrorReporter2.ShowError(data, null, true);
		}
	}
	
	private void OnJoinRejected(LobbyStatus a)
	{
		// Cancels and tears down before the dialog, so no other handler from this attempt shows
		// its own.
		this.isCancelled = true;
		this.StopMatchmaking();
		this.ScreenController.CloseCurrentScreen(true);
		ErrorDialogData data = new ErrorDialogData(Localization.Get(ObfuscatedStrings.GetString(1517040285)), Localization.Get(ObfuscatedStrings.GetString(1517041117)), Localization.Get(ObfuscatedStrings.GetString(1517075777)), delegate
		{
			Utility.Console.Log(ObfuscatedStrings.GetString(1517040870));
		});
	   ErrorReporter2.ShowError(data, null, true);
	}
	
	private void OnJoinFailed(LobbyStatus a)
	{
		string description;
		LobbyStatus lobbyStatus = a;
		// WrongPassword and PasswordIsEmpty each map to their own text; every other status uses a
		// generic one.
		if (lobbyStatus != LobbyStatus.WrongPassword)
		{
			if (lobbyStatus != LobbyStatus.PasswordIsEmpty)
			{
				description = ObfuscatedStrings.GetString(1517036215);
			}
			else
			{
				description = ObfuscatedStrings.GetString(1517041059);
			}
		}
		else
		{
			description = ObfuscatedStrings.GetString(1517041080);
		}
		this.isCancelled = true;
		this.StopMatchmaking();
		this.ScreenController.CloseCurrentScreen(true);
	   ErrorReporter2.ShowError(new ErrorDialogData(Localization.Get(ObfuscatedStrings.GetString(1517040285)), Localization.Get(description)), null, true);
	}
	
	private void FinishAndInvoke(Action a)
	{
		// Teardown runs before the action, and a null action is allowed.
		this.StopMatchmaking();
		if (a != null)
		{
			a();
		}
	}
	
	/// <summary>
	/// Can run several times per attempt. The null check skips a second dispose, but onCleanup and
	/// the NotReady update repeat on each call.
	/// </summary>
	private void StopMatchmaking()
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517041007));
		this.isMatchmaking = false;
		if (this.lobbyEvents != null)
		{
			this.lobbyEvents.Dispose();
			this.lobbyEvents = null;
		}
		this.LoadingIndicator.RestoreShortCuts();
		if (this.onCleanup != null)
		{
			this.onCleanup();
		}
		this.UpdateReadyState(false);
	}
	
	private int GetTeamSize()
	{
		return (int)this.TeamSizeProvider.frp();
	}
	
	private GameModeType GetGameMode()
	{
		return this.GameModeProvider.GetGameMode();
	}
	
	public int GetRequestedPlayers()
	{
		int result;
		// A group counts its members; anything else counts as 1.
		if (this.squad.IsGroup())
		{
			result = this.squad.MemberCount();
		}
		else
		{
			result = 1;
		}
		return result;
	}
	
	private static void LogBrawlRequestFailed(ServiceBehaviour a)
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517040972));
	}
	
	private static void DoNothing()
	{
	}
	
	private PlatformInfo session;
	
	private CommandBuilder builder;
	
	private ConfigService lobbyRequestFactory;
	
	private IListenerFactory matchEventsFactory;
	
	private IServiceRequestFactory webRequestFactory;
	
	private EventRelay battleSetup;
	
	private GameModeSelector gameModeProvider;
	
	private ProfileStore teamSizeProvider;
	
	private GameSessionState screenController;
	
	private LoadingScreenPresenter loadingIndicator;
	
	private avc connectionService;
	
	private ClanQueryService frameworkEventsFactory;
	
	private ServiceContainer profileRequestFactory;
	
	private SessionTaskRunner battleLoader;
	
	/// <summary>
	/// Replaced on each squad event. It starts as a new roster, so it is non-null before the first
	/// event.
	/// </summary>
	private SquadRoster squad = new SquadRoster();
	
	/// <summary>
	/// True from a successful OnLobbyGroupUpdated until StopMatchmaking or OnSessionDataReceived.
	/// It gates OnSquadChanged.
	/// </summary>
	private bool isMatchmaking;
	
	/// <summary>
	/// Set by JoinLobby, lobby failure handlers and session arrival, and cleared only by
	/// CheckQuitPenalty.
	/// </summary>
	private bool isCancelled;
	
	/// <summary>
	/// Created lazily in StartMatchmaking; nulled on StopMatchmaking and on framework destruction.
	/// </summary>
	private BrawlModel lobbyEvents;
	
	private BrawlModel squadEvents;
	
	private Action onReady;
	
	private Action onCleanup;
	
	private Action<long> onBlocked;
}
