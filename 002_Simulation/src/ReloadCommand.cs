/*
 * Gathers several separate game-side classes: commands run through Svelto's command builder,
 * Photon request and event handlers, a Pit-mode leaderboard presenter, a lobby loading-screen
 * sequence, and small data holders and utilities. Commands get their services through [Inject]
 * setters and their per-call data through Inject, which must run before Execute.
 * PitLeaderboardPresenter keeps a per-player stats dictionary that its score, removal and ranking
 * methods all read and update. That dictionary is created only in UpdateStats, so UpdateStats must
 * run once before any score or removal event arrives. LobbyLoadingBootstrapper checks each frame
 * for roster, machine models and player list before it closes its loading screen and fires its
 * callbacks.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

/// <summary>
/// Command that applies one player's shot. Inject supplies the ShotMessage and Execute consumes it,
/// so Inject must be given a ShotMessage before Execute runs; any other object leaves shotMessage
/// null.
/// </summary>
internal sealed class WeaponFireCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private ShotMessage shotMessage;

	private CubeCountService raycaster;

	private WeaponFireHandler hitEffects;

	private TimedEffectTicker shotReporter;

	private TargetLinkIndex targetChecker;

	public WeaponFireCommand()
	{
	}

	[Inject]
	public CubeCountService Raycaster
	{
		private get
		{
			return raycaster;
		}
		set
		{
			raycaster = value;
		}
	}

	[Inject]
	public WeaponFireHandler HitEffects
	{
		private get
		{
			return hitEffects;
		}
		set
		{
			hitEffects = value;
		}
	}

	[Inject]
	public TimedEffectTicker ShotReporter
	{
		private get
		{
			return shotReporter;
		}
		set
		{
			shotReporter = value;
		}
	}

	[Inject]
	public TargetLinkIndex TargetChecker
	{
		private get
		{
			return targetChecker;
		}
		set
		{
			targetChecker = value;
		}
	}

	public ICommand Inject(object message)
	{
		shotMessage = (message as ShotMessage);
		return this;
	}

	public void Execute()
	{
		// A shot from a shooter with no Player link in TargetChecker is dropped before anything is
		// reported or registered.
		if (!TargetChecker.HasLink(Simulation.Hardware.Weapons.TargetType.Player, shotMessage.shooterId))
		{
			return;
		}
		ShotReporter.ReleaseStart(shotMessage, Simulation.Hardware.Weapons.TargetType.Player);
		// RegisterHits returns whether any hit counted, and that result selects the hit or miss
		// form of the effects below.
		bool hasHit = Raycaster.RegisterHits(shotMessage.hitList, shotMessage.shooterId, shotMessage.GetTimestamp(), Simulation.Hardware.Weapons.TargetType.Player);
		// Effects play only in multiplayer; the start report and hit registration above run in
		// every mode. The effects use the first entry of hitList, so the message is expected to
		// carry at least one.
		if (PlatformInfo.IsMultiplayer())
		{
			HitEffects.FireWeapon(Simulation.Hardware.Weapons.TargetType.Player, shotMessage.hitList[0], hasHit, shotMessage.weaponItem, shotMessage.shooterId, shotMessage.origin, shotMessage.direction, shotMessage.shotCount);
		}
	}
}

/// <summary>
/// Pool for crack decal projectors. Both Recycle overloads, by index or by pool name, return the
/// decal to the base pool and then deactivate its game object, so a pooled decal stays hidden until
/// it is reused.
/// </summary>
internal sealed class CrackDecalPool : ObjectPool<Simulation.CrackDecalProjectorAutoRecycleBehaviour>
{
	public CrackDecalPool()
	{
	}

	public override void Recycle(Simulation.CrackDecalProjectorAutoRecycleBehaviour decal, int poolIndex)
	{
		base.Recycle(decal, poolIndex);
		decal.gameObject.SetActive(false);
	}

	public override void Recycle(Simulation.CrackDecalProjectorAutoRecycleBehaviour decal, string poolName)
	{
		base.Recycle(decal, poolName);
		decal.gameObject.SetActive(false);
	}
}

/// <summary>
/// Service request that sends the player id set by Inject as its only parameter, under key 94, with
/// operation code 101.
/// </summary>
internal sealed class PlayerTargetRequest : ExitAwareOperation, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest<int>, avi
{
	private int targetId;

	public PlayerTargetRequest() : base(ObfuscatedStrings.GetString(1517084299), ObfuscatedStrings.GetString(1517058718), (byte)0)
	{
	}

	protected override byte GetOperationCode()
	{
		return (byte)101;
	}

	public void Inject(int id)
	{
		targetId = id;
	}

	protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		ExitGames.Client.Photon.OperationRequest val = new ExitGames.Client.Photon.OperationRequest();
		val.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
		// Inject must run before the request is built; otherwise targetId is still 0.
		val.Parameters[(byte)94] = targetId;
		val.OperationCode = GetOperationCode();
		return val;
	}
}

/// <summary>
/// Command that passes the pli and plj values of a GameModeSettingsData to the notifier. Data of
/// any other type leaves values null, and Execute would then fail.
/// </summary>
internal sealed class ForwardNotificationCommand : Svelto.Command.ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
	private GameModeSettingsData values;

	private TwoFloatNotifier notifier;

	public ForwardNotificationCommand()
	{
	}

	[Svelto.IoC.Inject]
	public TwoFloatNotifier Notifier
	{
		private get
		{
			return notifier;
		}
		set
		{
			notifier = value;
		}
	}

	public Svelto.Command.ICommand Inject(object data)
	{
		values = (data as GameModeSettingsData);
		return this;
	}

	public void Execute()
	{
		Notifier.RaiseValuesChanged(values.pli, values.plj);
	}
}

internal sealed class ShowConfirmPopupCommand : Svelto.Command.ICommand
{
	private ErrorDialogData dialogData;

	private bool confirmed;

	private PlatformInfo dialogs;

	private ScreenNavigator shortCutController;

	private CommandBuilder factory;

	private GameOutcome playerQuery;

	public ShowConfirmPopupCommand()
	{
		// The dialog texts are read from the string table when the command is constructed, and
		// OnConfirm is bound as the dialog's confirm action.
		dialogData = new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517141416)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517141224)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), new System.Action(OnConfirm));
	}

	[Svelto.IoC.Inject]
	public PlatformInfo Dialogs
	{
		private get
		{
			return dialogs;
		}
		set
		{
			dialogs = value;
		}
	}

	[Svelto.IoC.Inject]
	public ScreenNavigator ShortCutController
	{
		private get
		{
			return shortCutController;
		}
		set
		{
			shortCutController = value;
		}
	}

	[Svelto.IoC.Inject]
	public CommandBuilder Factory
	{
		private get
		{
			return factory;
		}
		set
		{
			factory = value;
		}
	}

	[Svelto.IoC.Inject]
	public GameOutcome PlayerQuery
	{
		private get
		{
			return playerQuery;
		}
		set
		{
			playerQuery = value;
		}
	}

	public void Execute()
	{
		// Nothing happens once PlayerQuery reports an outcome, so the dialog never appears over a
		// result that is already set.
		if (PlayerQuery.IsSet())
		{
			return;
		}
		ErrorReporter.Report(ObfuscatedStrings.GetString(1517141192), ObfuscatedStrings.GetString(1517141164), null, null);
		// Keyboard shortcuts are switched off before the dialog appears, so other input cannot act
		// while it is open.
		ShortCutController.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		ErrorReporter2.ShowError(dialogData, null, true);
		Telemetry.LogBareE();
	}

	private void OnConfirm()
	{
		// confirmed ensures the session-state command runs at most once, even if the confirm
		// action fires again.
		if (!confirmed)
		{
			SetSessionStateCommand command = Factory.Build<SetSessionStateCommand>();
			command.Execute();
			confirmed = true;
		}
	}
}

internal sealed partial class PitLeaderboardPresenter : Svelto.Context.IWaitForFrameworkDestruction, IInjectionListener
{
	/// <summary>
	/// HUD the presenter draws on. SetHud must be called before any score or removal event, because
	/// every display path writes to it.
	/// </summary>
	private Simulation.Pit.PitModeHudView hud;

	/// <summary>
	/// Per-player name (akzo), score (akzp) and streak (akzq), keyed by player id. It is created
	/// only by oeb inside UpdateStats, so UpdateStats must run before OnPlayerScoreChanged or
	/// OnPlayerRemoved.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, dof> stats;

	/// <summary>
	/// Id of the current leader. int.MinValue means no leader has been seen yet, and the checks
	/// below treat any negative value as no leader.
	/// </summary>
	private int leaderId;

	private ITaskRegistry scoreEvents;

	private NameRegistry rankService;

	private TargetLinkIndex playerIds;

	private TargetingService streakService;

	private CommandBuilder commandFactory;

	private SoundEventQueue notificationService;

	public PitLeaderboardPresenter()
	{
		leaderId = int.MinValue;
	}

	[Svelto.IoC.Inject]
	internal ITaskRegistry ScoreEvents
	{
		private get
		{
			return scoreEvents;
		}
		set
		{
			scoreEvents = value;
		}
	}

	[Svelto.IoC.Inject]
	internal NameRegistry RankService
	{
		private get
		{
			return rankService;
		}
		set
		{
			rankService = value;
		}
	}

	[Svelto.IoC.Inject]
	internal TargetLinkIndex PlayerIds
	{
		private get
		{
			return playerIds;
		}
		set
		{
			playerIds = value;
		}
	}

	[Svelto.IoC.Inject]
	internal TargetingService StreakService
	{
		private get
		{
			return streakService;
		}
		set
		{
			streakService = value;
		}
	}

	[Svelto.IoC.Inject]
	internal CommandBuilder CommandFactory
	{
		private get
		{
			return commandFactory;
		}
		set
		{
			commandFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	internal SoundEventQueue NotificationService
	{
		private get
		{
			return notificationService;
		}
		set
		{
			notificationService = value;
		}
	}

	public void OnDependenciesInjected()
	{
		// OnPlayerRemoved is subscribed here and unsubscribed in OnFrameworkDestroyed. A new
		// delegate for the same instance method compares equal, so the removal matches this
		// subscription.
		ScoreEvents.aazt += new System.Action<int>(OnPlayerRemoved);
	}

	public void OnFrameworkDestroyed()
	{
		ScoreEvents.aazt -= new System.Action<int>(OnPlayerRemoved);
	}

	public void SetHud(Simulation.Pit.PitModeHudView view)
	{
		hud = view;
	}

	public void ClearHud(Simulation.Pit.PitModeHudView view)
	{
		hud = null;
	}

	/// <summary>
	/// The order of these steps matters because they read leaderId and stored streaks before those
	/// values change. PlayKillFeedback and RunScoreCommands compare against the previous leader,
	/// and RunScoreCommands reads the victim's streak before ApplyScore resets it to 0. leaderId is
	/// updated only at the very end.
	/// </summary>
	public void OnPlayerScoreChanged(int killerId, uint score, uint streak, int victimId, int newLeaderId)
	{
		int localId = StreakService.GetLocalPlayerId();
		PlayKillFeedback(localId, killerId, victimId, newLeaderId);
		if (localId == killerId)
		{
			PlayStreakFeedback(streak);
		}
		else if (streak == 5u)
		{
			hud.ShowStreakTextAnim(streak, false, RankService.GetName(killerId));
		}
		RunScoreCommands(killerId, victimId, newLeaderId, streak);
		ApplyScore(localId, killerId, victimId, score, streak);
		DisplayStandings(newLeaderId, localId);
		// The HUD is shown the first time a leader is reported, while the stored leaderId is still
		// negative.
		if (leaderId != newLeaderId && leaderId < 0)
		{
			hud.ShowHud();
		}
		leaderId = newLeaderId;
	}

	internal void UpdateStats(System.Collections.Generic.Dictionary<int, uint> scores, System.Collections.Generic.Dictionary<int, uint> streaks, int newLeaderId)
	{
		if (stats == null)
		{
			oeb();
		}
		// A negative leader id means there is nothing to rank yet, so the dictionary is created
		// but left empty.
		if (newLeaderId < 0)
		{
			return;
		}
		int localId = StreakService.GetLocalPlayerId();
		EnsureEntry(newLeaderId);
		foreach (System.Collections.Generic.KeyValuePair<int, uint> entry in scores)
		{
			EnsureEntry(entry.Key);
			dof value = stats[entry.Key];
			value.akzp = entry.Value;
			// streaks must hold every key that scores holds; a missing key throws
			// KeyNotFoundException.
			value.akzq = streaks[entry.Key];
			// The entry is read, changed and stored back under its key, the same pattern
			// ApplyScore uses.
			stats[entry.Key] = value;
		}
		DisplayStandings(newLeaderId, localId);
	}

	private void OnPlayerRemoved(int playerId)
	{
		stats.Remove(playerId);
		if (leaderId < 0)
		{
			return;
		}
		// Only removing the leader triggers a new choice. The player with the highest score above
		// 0 wins, and on a tie the first one met while enumerating stats keeps the lead, because
		// the test is strictly greater. With scores {3: 5, 7: 5, 9: 2}, either 3 or 7 is chosen
		// depending on enumeration order. If every score is 0, leaderId stays int.MinValue.
		if (playerId == leaderId)
		{
			leaderId = int.MinValue;
			uint bestScore = 0u;
			foreach (System.Collections.Generic.KeyValuePair<int, dof> entry in stats)
			{
				if (entry.Value.akzp > bestScore)
				{
					bestScore = entry.Value.akzp;
					leaderId = entry.Key;
				}
			}
			if (leaderId != int.MinValue)
			{
				AnnounceNewLeader(StreakService.GetLocalPlayerId(), leaderId, leaderId);
			}
		}
		// The HUD is cleared, and it is refilled only while a leader remains; with no leader the
		// standings stay blank.
		hud.ClearStats();
		if (leaderId > int.MinValue)
		{
			DisplayStandings(leaderId, StreakService.GetLocalPlayerId());
		}
	}

	/// <summary>
	/// Fills the leader slot and up to two side slots from BuildRanking, skipping any side slot
	/// whose player has a score of 0. It then shows the local player's own rank, which is that
	/// player's list index plus 1. localId must have an entry in stats, since stats[localId] is
	/// read.
	/// </summary>
	private void DisplayStandings(int currentLeaderId, int localId)
	{
		System.Collections.Generic.List<int> list = BuildRanking(currentLeaderId);
		int num = list.IndexOf(localId);
		hud.DisplayLeader(stats[list[0]], num == 0);
		if (list.Count > 1 && stats[list[1]].akzp > 0u)
		{
			hud.DisplaySideLeaderboardSlot1(stats[list[1]], num == 1);
			if (list.Count > 2 && stats[list[2]].akzp > 0u)
			{
				hud.DisplaySideLeaderboardSlot2(stats[list[2]], num == 2);
			}
			else
			{
				hud.ResetSideLeaderboardSlot2();
			}
		}
		else
		{
			hud.ResetSideLeaderboardSlot1();
		}
		hud.DisplayOwnStats(num == 0, num + 1, stats[localId]);
	}

	/// <summary>
	/// Runs before ApplyScore, so stats[victimId].akzq still holds the victim's streak from before
	/// this kill, and a victim with a streak above 1 triggers ReleaseEntityCommand.
	/// RotateEditCubeCommand runs only when the leader changes, and ApplyItemCommand always runs
	/// with the killer id and the new streak.
	/// </summary>
	private void RunScoreCommands(int killerId, int victimId, int newLeaderId, uint streak)
	{
		EnsureEntry(killerId);
		EnsureEntry(victimId);
		EnsureEntry(newLeaderId);
		if (newLeaderId != leaderId)
		{
			CommandFactory.Build<RotateEditCubeCommand>().Inject(newLeaderId).Execute();
		}
		if (stats[victimId].akzq > 1u)
		{
			CommandFactory.Build<ReleaseEntityCommand>().Inject(victimId).Execute();
		}
		CommandFactory.Build<ApplyItemCommand>().Inject(new object[]
		{
			killerId,
			streak
		}).Execute();
	}

	private void oeb()
	{
		stats = new System.Collections.Generic.Dictionary<int, dof>();
	}

	private void AddEntry(int playerId)
	{
		// A new entry starts with the player's name from RankService and a score and streak of 0.
		dof value = default(dof);
		value.akzo = RankService.GetName(playerId);
		value.akzp = (value.akzq = 0u);
		stats[playerId] = value;
	}

	private void EnsureEntry(int playerId)
	{
		if (!stats.ContainsKey(playerId))
		{
			AddEntry(playerId);
		}
	}

	/// <summary>
	/// Puts the given leader first, then inserts each other player before the first listed player
	/// with a lower score. The result is sorted by descending score, and players with equal scores
	/// keep the order they were inserted in. The leader is compared too, so a higher-scoring player
	/// can be placed ahead of it: with leader L at 3, A at 5 and B at 3, the list grows [L], then
	/// [A, L], then [A, L, B].
	/// </summary>
	private System.Collections.Generic.List<int> BuildRanking(int currentLeaderId)
	{
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		list.Add(currentLeaderId);
		foreach (int current in stats.Keys)
		{
			if (currentLeaderId == current)
			{
				continue;
			}
			bool flag = false;
			for (int i = 0; i < list.Count; i++)
			{
				int index = list[i];
				if (stats[index].akzp < stats[current].akzp)
				{
					flag = true;
					list.Insert(i, current);
					break;
				}
			}
			if (!flag)
			{
				list.Add(current);
			}
		}
		return list;
	}

	private void PlayKillFeedback(int localId, int killerId, int victimId, int newLeaderId)
	{
		// No kill feedback plays until a leader has been recorded, so the first score event of a
		// match is silent here. The branches are checked in order, so a local kill of the leader
		// takes precedence over a leader-change announcement.
		if (leaderId != int.MinValue)
		{
			if (killerId == localId && victimId == leaderId)
			{
				Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517141526), Fabric.EventAction.PlaySound);
				hud.ShowNotification(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142520)), 0u, false);
				NotificationService.Enqueue(ObfuscatedStrings.GetString(1517142497));
			}
			else if (victimId == localId && killerId == newLeaderId)
			{
				Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517142470), Fabric.EventAction.PlaySound);
				NotificationService.Enqueue(ObfuscatedStrings.GetString(1517142440));
			}
			else if (leaderId != newLeaderId)
			{
				AnnounceNewLeader(localId, killerId, newLeaderId);
			}
		}
	}

	/// <summary>
	/// The sound, the notification text and the queued notification each have one variant for when
	/// the local player is the new leader and another for when someone else is. The other-player
	/// text inserts playerId's name into a template, and the last ShowNotification argument is true
	/// only for the local player.
	/// </summary>
	private void AnnounceNewLeader(int localId, int playerId, int newLeaderId)
	{
		Fabric.EventManager instance = Fabric.EventManager.Instance;
		instance.PostEvent((localId == newLeaderId) ? ObfuscatedStrings.GetString(1517142413) : ObfuscatedStrings.GetString(1517142393), Fabric.EventAction.PlaySound);
		Simulation.Pit.PitModeHudView pitModeHudView = hud;
		pitModeHudView.ShowNotification((localId == newLeaderId) ? StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517142373)) : StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517142355), ObfuscatedStrings.GetString(1517141643), RankService.GetName(playerId)), 0u, localId == newLeaderId);
		NotificationService.Enqueue((localId == newLeaderId) ? ObfuscatedStrings.GetString(1517142327) : ObfuscatedStrings.GetString(1517142302));
	}

	private void PlayStreakFeedback(uint streak)
	{
		uint num = streak;
		// Streaks of 0 and 1, and any streak above 5, produce no feedback. Streaks 2 to 5 each
		// play an animation and a sound and queue a notification.
		switch (num)
		{
		case 0u:
		case 1u:
			break;
		case 2u:
			hud.ShowStreakAnim(streak);
			Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517142277), Fabric.EventAction.PlaySound);
			NotificationService.Enqueue(ObfuscatedStrings.GetString(1517142263));
			break;
		case 3u:
			hud.ShowStreakAnim(streak);
			Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517142236), Fabric.EventAction.PlaySound);
			NotificationService.Enqueue(ObfuscatedStrings.GetString(1517142217));
			break;
		case 4u:
			hud.ShowStreakAnim(streak);
			Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517142193), Fabric.EventAction.PlaySound);
			NotificationService.Enqueue(ObfuscatedStrings.GetString(1517142175));
			break;
		case 5u:
			hud.ShowStreakAnim(streak);
			Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517142144), Fabric.EventAction.PlaySound);
			NotificationService.Enqueue(ObfuscatedStrings.GetString(1517142124));
			break;
		}
	}

	/// <summary>
	/// Sets the killer's score and streak from the event and resets the victim's streak to 0.
	/// StreakLost is called when the local player loses a streak above 0.
	/// </summary>
	private void ApplyScore(int localId, int killerId, int victimId, uint score, uint streak)
	{
		EnsureEntry(killerId);
		EnsureEntry(victimId);
		dof value = stats[killerId];
		dof value2 = stats[victimId];
		value.akzp = score;
		value.akzq = streak;
		if (localId == victimId && value2.akzq > 0u)
		{
			hud.StreakLost();
		}
		value2.akzq = 0u;
		// If killerId equals victimId, both values come from one entry and the second write wins,
		// so that entry keeps the new score but a streak of 0.
		stats[killerId] = value;
		stats[victimId] = value2;
	}
}

/// <summary>
/// Request with operation code 3 and no parameters. ParseResponse turns the reply into a table
/// keyed by uint and fills any missing keys between known ones by interpolation.
/// </summary>
internal sealed class FetchScoreTableRequest : ServiceRequestBase<System.Collections.Generic.IDictionary<uint, uint>>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<System.Collections.Generic.IDictionary<uint, uint>>, GetFlagBadgeRequirement
{
	private System.Action<bool> completeListener;

	private bool done;

	private float progress;

	public FetchScoreTableRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517127990), (byte)3)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	private void AddCompleteListener(System.Action<bool> listener)
	{
		completeListener += listener;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	private void RemoveCompleteListener(System.Action<bool> listener)
	{
		completeListener -= listener;
	}

	public bool isDone
	{
		get
		{
			return done;
		}
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	public float GetProgress()
	{
		return progress;
	}

	private void SetProgress(float value)
	{
		progress = value;
	}

	/// <summary>
	/// Adds a listener that ParseResponse calls with true after parsing, and returns this request
	/// so calls can be chained.
	/// </summary>
	public Svelto.Tasks.IAbstractTask OnComplete(System.Action<bool> listener)
	{
		completeListener += listener;
		return this;
	}

	protected override byte GetOperationCode()
	{
		return (byte)3;
	}

	protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest()
	{
		ExitGames.Client.Photon.OperationRequest val = new ExitGames.Client.Photon.OperationRequest();
		val.Parameters = new System.Collections.Generic.Dictionary<byte, object>();
		val.OperationCode = GetOperationCode();
		return val;
	}

	protected override System.Collections.Generic.IDictionary<uint, uint> ParseResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		// Parameter 1 maps string keys to hashtables; each key is converted to uint and paired
		// with one named field of its hashtable. The sorted dictionary makes the gap filling below
		// walk the keys in ascending order, and a duplicate converted key throws on Add.
		System.Collections.Generic.Dictionary<string, ExitGames.Client.Photon.Hashtable> dictionary = (System.Collections.Generic.Dictionary<string, ExitGames.Client.Photon.Hashtable>)response.Parameters[(byte)1];
		System.Collections.Generic.SortedDictionary<uint, uint> sortedDictionary = new System.Collections.Generic.SortedDictionary<uint, uint>();
		foreach (System.Collections.Generic.KeyValuePair<string, ExitGames.Client.Photon.Hashtable> entry in dictionary)
		{
			sortedDictionary.Add(System.Convert.ToUInt32(entry.Key), System.Convert.ToUInt32(entry.Value[ObfuscatedStrings.GetString(1517127954)]));
		}
		System.Collections.Generic.Dictionary<uint, uint> dictionary2 = new System.Collections.Generic.Dictionary<uint, uint>();
		uint key = 0u;
		foreach (System.Collections.Generic.KeyValuePair<uint, uint> entry in sortedDictionary)
		{
			uint key2 = entry.Key;
			dictionary2.Add(key2, entry.Value);
			// A gap is filled only when the previous key is already in the result. On the first
			// entry, key is 0 and 0 is not yet present, so nothing below the lowest key is ever
			// filled.
			if (key2 - key > 1u && dictionary2.ContainsKey(key))
			{
				for (uint num = key + 1u; num < key2; num++)
				{
					uint num2 = dictionary2[key];
					uint num3 = dictionary2[key2];
					// Each missing key gets a linearly interpolated value, rounded to even. For
					// {2: 10, 5: 40}, key 3 gets t = 1/3 and 10 + 30 × 1/3 = 20, and key 4 gets
					// 30, giving {2: 10, 3: 20, 4: 30, 5: 40}.
					float num6 = ((float)num - (float)key) / (float)(key2 - key);
					uint value = (uint)System.Math.Round((double)((float)num2 + (float)(num3 - num2) * num6), System.MidpointRounding.ToEven);
					dictionary2.Add(num, value);
				}
			}
			key = key2;
		}
		// Completion is flagged and listeners are notified before the read-only table is returned.
		SetDone(true);
		SetProgress(1f);
		if (completeListener != null)
		{
			completeListener(true);
		}
		return new Svelto.DataStructures.ReadOnlyDictionary<uint, uint>(dictionary2);
	}
}

/// <summary>
/// Id-keyed lookup of WeaponRaycast objects. Register throws ArgumentException if the id is already
/// present, Get throws KeyNotFoundException for an unknown id, and Unregister does nothing for an
/// unknown id.
/// </summary>
internal sealed class WeaponRaycastRegistry
{
	private System.Collections.Generic.Dictionary<int, WeaponRaycast> raycasts;

	public WeaponRaycastRegistry()
	{
		raycasts = new System.Collections.Generic.Dictionary<int, WeaponRaycast>();
	}

	public void Register(int id, WeaponRaycast raycast)
	{
		raycasts.Add(id, raycast);
	}

	public void Unregister(int id)
	{
		raycasts.Remove(id);
	}

	public WeaponRaycast Get(int id)
	{
		return raycasts[id];
	}
}

/// <summary>
/// Startup task that keeps the multiplayer loading screen up until three things are true: the
/// roster has started, machine models have loaded where the game mode needs them, and the player
/// list view is open. It then removes the screen, installs the lobby object and raises its
/// callbacks.
/// </summary>
internal class LobbyLoadingBootstrapper : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization, IInjectionListener, IStartupTask
{
	public UnityEngine.GameObject loadingScreen;

	private LobbyProgressBar progressBar;

	private bool rosterStarted;

	private bool machinesLoaded;

	private System.Action<SessionData> onSessionReady;

	private System.Action loadingCompleted;

	private Lifecycle lifecycle;

	private IPurchaseFlow purchaseFlow;

	private PlayerRosterBuilder rosterBuilder;

	private Svelto.IoC.IContainer container;

	private Svelto.Factories.IGameObjectFactory gameObjectFactory;

	private ScreenNavigator navigator;

	private CommandBuilder commands;

	private MachineModelLoader machineLoader;

	private PlayerTeamService teamService;

	private SessionData session;

	public LobbyLoadingBootstrapper()
	{
		// Both callbacks start as empty delegates, so they can be invoked without a null check.
		onSessionReady = delegate
		{
		};
		loadingCompleted = delegate
		{
		};
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void AddLoadingCompletedListener(System.Action listener)
	{
		loadingCompleted += listener;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public void RemoveLoadingCompletedListener(System.Action listener)
	{
		loadingCompleted -= listener;
	}

	void IInjectionListener.OnDependenciesInjected()
	{
		RosterBuilder.AddStartedListener(new System.Action(OnRosterStarted));
		// Machine models are waited for only in ranked or default modes; in other modes
		// IsReadyToClose ignores machinesLoaded.
		if (GameModeChecks.IsRankedOrDefault(PlatformInfo.GetGameMode()))
		{
			MachineLoader.AddLoadedListener(new System.Action(() =>
			{
				machinesLoaded = true;
			}));
		}
		// A MultiplayerLoadingScreen must already exist in the scene at this point, since
		// FindLoadingScreen reads its game object.
		FindLoadingScreen();
	}

	void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		// RunLoadingSequence runs as a coroutine and polls once per frame.
		TaskRunner.Instance.Run(new System.Func<System.Collections.IEnumerator>(RunLoadingSequence));
	}

	void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		onSessionReady = delegate
		{
		};
		RosterBuilder.RemoveStartedListener(new System.Action(OnRosterStarted));
		DestroyLoadingScreen();
	}

	[Svelto.IoC.Inject]
	public Lifecycle AppLifecycle
	{
		private get
		{
			return lifecycle;
		}
		set
		{
			lifecycle = value;
		}
	}

	[Svelto.IoC.Inject]
	public IPurchaseFlow PurchaseFlow
	{
		private get
		{
			return purchaseFlow;
		}
		set
		{
			purchaseFlow = value;
		}
	}

	[Svelto.IoC.Inject]
	public PlayerRosterBuilder RosterBuilder
	{
		private get
		{
			return rosterBuilder;
		}
		set
		{
			rosterBuilder = value;
		}
	}

	[Svelto.IoC.Inject]
	public Svelto.IoC.IContainer Container
	{
		private get
		{
			return container;
		}
		set
		{
			container = value;
		}
	}

	[Svelto.IoC.Inject]
	public Svelto.Factories.IGameObjectFactory GameObjectFactory
	{
		get
		{
			return gameObjectFactory;
		}
		set
		{
			gameObjectFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	public ScreenNavigator Navigator
	{
		private get
		{
			return navigator;
		}
		set
		{
			navigator = value;
		}
	}

	[Svelto.IoC.Inject]
	public CommandBuilder Commands
	{
		private get
		{
			return commands;
		}
		set
		{
			commands = value;
		}
	}

	[Svelto.IoC.Inject]
	public MachineModelLoader MachineLoader
	{
		private get
		{
			return machineLoader;
		}
		set
		{
			machineLoader = value;
		}
	}

	[Svelto.IoC.Inject]
	public PlayerTeamService TeamService
	{
		private get
		{
			return teamService;
		}
		set
		{
			teamService = value;
		}
	}

	[Svelto.IoC.Inject]
	public SessionData Session
	{
		private get
		{
			return session;
		}
		set
		{
			session = value;
		}
	}

	/// <summary>
	/// Replaces any earlier callback rather than adding to it; RunLoadingSequence fires it once.
	/// </summary>
	public void SetDataReadyCallback(System.Action<SessionData> callback)
	{
		onSessionReady = callback;
	}

	/// <summary>
	/// Builds the lobby object by name through the game object factory; because the method is
	/// virtual, a subclass can change what is built.
	/// </summary>
	public virtual void Install()
	{
		GameObjectFactory.Build(ObfuscatedStrings.GetString(1517137847));
	}

	private void OnRosterStarted()
	{
		rosterStarted = true;
	}

	private System.Collections.IEnumerator RunLoadingSequence()
	{
		// Only the Escape shortcut works while loading; all shortcuts are restored at the end of
		// the sequence.
		Navigator.SetShortCutMode(ShortCutMode.OnlyEsc);
		PurchaseFlow.Enter();
		LobbyPlayerListView playerListView = loadingScreen.GetComponent<LobbyPlayerListView>();
		// The player list view is injected before polling starts, because IsReadyToClose calls its
		// IsOpen.
		Container.Inject(playerListView);
		while (!IsReadyToClose(playerListView))
		{
			yield return null;
		}
		progressBar.Fill();
		// The screen is destroyed only after the progress bar has been shown full.
		DestroyLoadingScreen();
		PurchaseFlow.Exit();
		Install();
		// Session data goes to the callback once, after Install. The callback is then replaced by
		// an empty one, so it cannot fire a second time.
		onSessionReady(Session);
		onSessionReady = delegate
		{
		};
		// loadingCompleted also waits until AppLifecycle reports active, which happens after the
		// loading screen is gone.
		while (!AppLifecycle.IsActive())
		{
			yield return null;
		}
		PurchaseFlow.Reset();
		PurchaseFlow.Reset();
		Navigator.SetShortCutMode(ShortCutMode.AllShortCuts);
		loadingCompleted();
	}

	private bool IsReadyToClose(LobbyPlayerListView playerListView)
	{
		// All three conditions must hold, and the machine check applies only in ranked or default
		// modes.
		return rosterStarted && (!GameModeChecks.IsRankedOrDefault(PlatformInfo.GetGameMode()) || machinesLoaded) && playerListView.IsOpen();
	}

	private void FindLoadingScreen()
	{
		loadingScreen = UnityEngine.Object.FindObjectOfType<MultiplayerLoadingScreen>().gameObject;
		progressBar = loadingScreen.GetComponent<LobbyProgressBar>();
		// The progress bar receives its dependencies before Initialise hands it the roster builder
		// and team service.
		Container.Inject(progressBar);
		progressBar.Initialise(RosterBuilder, TeamService);
	}

	private void DestroyLoadingScreen()
	{
		UnityEngine.Object.Destroy(loadingScreen);
	}
}

/// <summary>
/// Tool tip controller whose framework-initialized step does nothing.
/// </summary>
internal sealed class EmptyFrameworkInitializer : ToolTipController
{
	public EmptyFrameworkInitializer()
	{
	}

	public override void OnFrameworkInitialized()
	{
	}
}

/// <summary>
/// Holds the data for one blend: vertex and normal arrays, a start index, a count and a weight, all
/// set once in the constructor. The arrays are stored by reference, so changes made through the
/// caller's arrays show through the getters.
/// </summary>
internal sealed class MeshBlendData
{
	private float[] vertices;

	private float[] normals;

	private int startIndex;

	private int count;

	private float weight;

	public MeshBlendData(float[] vertices, float[] normals, int startIndex, int count, float weight)
	{
		SetVertices(vertices);
		SetNormals(normals);
		SetStartIndex(startIndex);
		SetCount(count);
		SetWeight(weight);
	}

	public float[] GetVertices()
	{
		return vertices;
	}

	private void SetVertices(float[] value)
	{
		vertices = value;
	}

	public float[] GetNormals()
	{
		return normals;
	}

	private void SetNormals(float[] value)
	{
		normals = value;
	}

	public int GetStartIndex()
	{
		return startIndex;
	}

	private void SetStartIndex(int value)
	{
		startIndex = value;
	}

	public int GetCount()
	{
		return count;
	}

	private void SetCount(int value)
	{
		count = value;
	}

	public float GetWeight()
	{
		return weight;
	}

	private void SetWeight(float value)
	{
		weight = value;
	}
}

internal sealed class PlayerNode : Svelto.ECS.NodeWithID
{
	public VehicleWheelInfo target;

	public PlayerNode()
	{
	}
}

/// <summary>
/// Handles the DevMessage event code by taking the string at parameter key 2 of the incoming event
/// and passing it to Broadcast. A value of any other type at that key makes the cast throw.
/// </summary>
internal sealed class DevMessageEvent : PhotonEventCodeBase<string>, IEventListener, IMessageHandler2<string>, IEventHandler3<string>, MachineComponent
{
	public DevMessageEvent()
	{
	}

	public override Services.Web.Photon.WebServicesEventCode GetEventCode()
	{
		return Services.Web.Photon.WebServicesEventCode.DevMessage;
	}

	protected override void OnEventReceived(ExitGames.Client.Photon.EventData eventData)
	{
		string message = (string)eventData.Parameters[(byte)2];
		Broadcast(message);
	}

	/// <summary>
	/// As a MachineComponent, this class always reports that it is not grounded.
	/// </summary>
	bool MachineComponent.IsGrounded()
	{
		return false;
	}
}

internal sealed class IndexHolder
{
	/// <summary>
	/// readonly fixes only the array reference, not its contents; the caller's array is kept as
	/// given.
	/// </summary>
	public readonly int[] indices;

	public IndexHolder(int[] indices)
	{
		this.indices = indices;
	}
}

internal sealed partial class JointTransformUtility
{
	public JointTransformUtility()
	{
	}

	public static UnityEngine.Transform PassThroughTransform(UnityEngine.Transform source, UnityEngine.Vector3 position)
	{
		UnityEngine.Transform transform = source;
		return transform;
	}

	/// <summary>
	/// Both world positions are read before either anchor changes, so each joint's anchor ends up
	/// at where the other transform was. A transform without a Joint is left alone, and the ref
	/// parameters are not reassigned.
	/// </summary>
	public static void SwapJointAnchors(ref UnityEngine.Transform first, ref UnityEngine.Transform second)
	{
		UnityEngine.Vector3 position = first.position;
		UnityEngine.Vector3 position2 = second.position;
		if (first.GetComponent<UnityEngine.Joint>() != null)
		{
			ohr(first, position2);
		}
		if (second.GetComponent<UnityEngine.Joint>() != null)
		{
			ohr(second, position);
		}
	}

	/// <summary>
	/// Converts a world-space point into the transform's local space and stores it as the joint's
	/// anchor; it does nothing when no Joint is attached.
	/// </summary>
	private static void ohr(UnityEngine.Transform transform, UnityEngine.Vector3 position)
	{
		UnityEngine.Joint joint = transform.GetComponent<UnityEngine.Joint>();
		if (joint != null)
		{
			joint.anchor = transform.InverseTransformPoint(position);
		}
	}
}

internal sealed class RemoteTextureRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<UnityEngine.Texture2D>, ShopThumbnailRequest
{
	private string url;

	private Svelto.ServiceLayer.IServiceAnswer<UnityEngine.Texture2D> answer;

	private UnityEngine.WWW request;

	private bool loaded;

	public RemoteTextureRequest()
	{
		SetLoaded(false);
	}

	public bool IsLoaded()
	{
		return loaded;
	}

	private void SetLoaded(bool value)
	{
		loaded = value;
	}

	/// <summary>
	/// Progress is 0 before a download starts and when the answer came from the cache. It is 0
	/// again after a download ends, because request is cleared then.
	/// </summary>
	public float GetProgress()
	{
		if (request != null)
		{
			return request.progress;
		}
		return 0f;
	}

	public void Inject(string textureUrl)
	{
		url = textureUrl;
	}

	public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<UnityEngine.Texture2D> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}

	public void Execute()
	{
		// A cache hit answers immediately, inside Execute, and starts no download.
		if (UiResourceCache.TextureCache.ContainsKey(url))
		{
			if (answer != null && answer.succeed != null)
			{
				answer.succeed(UiResourceCache.TextureCache[url]);
			}
		}
		else
		{
			// Only the last path segment is escaped; earlier segments and the scheme are left as
			// given before the parts are joined again with a fixed separator string.
			string[] array = url.Split('/');
			array[array.Length - 1] = UnityEngine.WWW.EscapeURL(array[array.Length - 1]);
			string escapedUrl = string.Join(ObfuscatedStrings.GetString(1517073795), array);
			request = new UnityEngine.WWW(escapedUrl);
			TaskRunner.Instance.Run(new System.Func<System.Collections.IEnumerator>(DownloadTexture));
		}
	}

	private System.Collections.IEnumerator DownloadTexture()
	{
		yield return new Svelto.Tasks.WWWEnumerator(request, -1f);
		// On a WWW error, the failure answer carries a WwwLoadException built from the request.
		// With no answer or no failure handler, the result is dropped.
		if (request.error != null)
		{
			if (answer != null && answer.failed != null)
			{
				Svelto.ServiceLayer.ServiceBehaviour errorBehaviour = new Svelto.ServiceLayer.ServiceBehaviour(ObfuscatedStrings.GetString(1517059599), ObfuscatedStrings.GetString(1517126134));
				errorBehaviour.exceptionThrown = new WwwLoadException(request);
				answer.failed(errorBehaviour);
			}
		}
		else
		{
			// A blank texture is filled from the downloaded image; this method does not add the
			// result to UiResourceCache.
			UnityEngine.Texture2D texture = ObjectUtilities.CreateBlankTexture();
			request.LoadImageIntoTexture(texture);
			if (answer != null && answer.succeed != null)
			{
				answer.succeed(texture);
			}
		}
		// Clearing request makes GetProgress return 0 once the download has finished.
		request = null;
	}
}
