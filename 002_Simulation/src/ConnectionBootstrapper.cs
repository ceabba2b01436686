/*
 * Startup step that waits for the roster to start. It then hands the injected session data to the
 * data-ready callback, and after one frame it sends a connection-verification request and fires
 * the completed listeners. Injection wires the roster-started and tutorial-step listeners, and
 * framework destruction unhooks both and resets both callbacks to no-ops. A false or failed
 * verification shows an error dialog; closing it calls the loading screen and runs a session-state
 * command. A small presenter subclass routes player-data requests to combined clan and player
 * loading.
 */
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using System;
using System.Collections;
using System.Runtime.CompilerServices;

internal class ConnectionBootstrapper : IWaitForFrameworkDestruction, IInjectionListener, IStartupTask
{
	/// <summary>
	/// Set once the roster has started; it gates the data-ready callback and the startup run.
	/// </summary>
	private bool _dataReady;
	private Action _onCompleted;
	/// <summary>
	/// SetDataReadyCallback replaces this delegate rather than combining with it, so that call
	/// drops any listeners added earlier through AddDataReadyListener.
	/// </summary>
	private Action<SessionData> _onDataReady;

	[Inject]
	internal ScreenNavigator Shortcuts
	{
		private get;
		set;
	}
	[Inject]
	internal TutorialEventHub Events
	{
		private get;
		set;
	}
	[Inject]
	internal TargetingService TeamRelations
	{
		private get;
		set;
	}
	[Inject]
	internal PlayerRosterBuilder Lifecycle
	{
		private get;
		set;
	}
	[Inject]
	internal CommandBuilder Builder
	{
		private get;
		set;
	}
	[Inject]
	public IServiceRequestFactory ServiceRequests
	{
		private get;
		set;
	}
	[Inject]
	internal SessionData Session
	{
		private get;
		set;
	}
	[Inject]
	internal LoadingScreenController LoadingScreen
	{
		private get;
		set;
	}
	public ConnectionBootstrapper()
	{
		_onCompleted = DoNothing;
		_onDataReady = delegate { };
	}
	/// <summary>
	/// Synchronized locks on the instance, so concurrent add and remove calls cannot lose each
	/// other's delegate combine.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCompletedListener(Action value)
	{
		_onCompleted = (Action)Delegate.Combine(_onCompleted, value);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCompletedListener(Action value)
	{
		_onCompleted = (Action)Delegate.Remove(_onCompleted, value);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	private void AddDataReadyListener(Action<SessionData> value)
	{
		_onDataReady = (Action<SessionData>)Delegate.Combine(_onDataReady, value);
	}
	[MethodImpl(MethodImplOptions.Synchronized)]
	private void RemoveDataReadyListener(Action<SessionData> value)
	{
		_onDataReady = (Action<SessionData>)Delegate.Remove(_onDataReady, value);
	}
	public void SetDataReadyCallback(Action<SessionData> value)
	{
		_onDataReady = value;
	}
	/// <summary>
	/// Runs after injection, so the injected roster builder and event hub are available here and
	/// not yet in the constructor.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
		Lifecycle.AddStartedListener(OnRosterStarted);
		Events.AddStepStartedListener(OnStepStarted);
	}
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		Lifecycle.RemoveStartedListener(OnRosterStarted);
		Events.RemoveStepStartedListener(OnStepStarted);
		_onDataReady = delegate { };
		_onCompleted = delegate { };
	}
	/// <summary>
	/// Only steps for the local player switch the navigator to all shortcuts; steps for other
	/// players are ignored.
	/// </summary>
	private void OnStepStarted(SlotData value)
	{
		if (TeamRelations.IsMe(TargetType.Player, value.id))
		{
			Shortcuts.SetShortCutMode(ShortCutMode.AllShortCuts);
		}
	}
	/// <summary>
	/// Unsubscribes itself first, so a later roster start does not rerun startup. The data-ready
	/// callback is invoked once with the session and then replaced by a no-op, and the startup
	/// routine is scheduled on the task runner. The loading screen call runs whether or not the
	/// ready check passed.
	/// </summary>
	private void OnRosterStarted()
	{
		Lifecycle.RemoveStartedListener(OnRosterStarted);
		_dataReady = true;
		if (IsDataReady)
		{
			_onDataReady(Session);
			_onDataReady = delegate (SessionData param0)
			{
			};
			TaskRunner.Instance.Run(RunStartup);
		}
		LoadingScreen.gby();
	}
	/// <summary>
	/// Completed listeners fire as soon as Execute returns, without waiting for OnVerifyAnswer or
	/// OnVerifyFailed.
	/// </summary>
	IEnumerator RunStartup()
	{
		yield return WaitOneFrame();
		SendLoginRequest();
		_onCompleted();
	}
	/// <summary>
	/// Virtual so subclasses can change the delay; the base version yields null once, which the
	/// task runner treats as one step.
	/// </summary>
	protected virtual IEnumerator WaitOneFrame()
	{
		yield return null;
	}
	private bool IsDataReady
	{
		get
		{
			return _dataReady == true;
		}
	}
	protected void SendLoginRequest()
	{
		VerifyConnectionRequest operation = ServiceRequests.Create<VerifyConnectionRequest>();
		operation.SetAnswer(new ServiceAnswer<bool>(OnVerifyAnswer, OnVerifyFailed));
		operation.Execute();
	}
	/// <summary>
	/// Only a false answer shows the error dialog; a true answer ends the flow here.
	/// </summary>
	private void OnVerifyAnswer(bool answer)
	{
		if (!answer)
		{
			Action close = OnErrorClosed;
			ErrorDialogData errorData = new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517137807)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517137781)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), close);
			ErrorReporter2.ShowError(errorData, null, true);
		}
	}
	/// <summary>
	/// Service failures show the same dialog as a false answer, with the same three string keys and
	/// the same close action.
	/// </summary>
	private void OnVerifyFailed(ServiceBehaviour error)
	{
		Action close = OnErrorClosed;
		ErrorDialogData errorData = new ErrorDialogData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517137807)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517137781)), StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)), close);
		ErrorReporter2.ShowError(errorData, null, true);
	}
	/// <summary>
	/// Runs when the error dialog closes: it calls the loading screen first, then builds and
	/// executes a new session-state command.
	/// </summary>
	private void OnErrorClosed()
	{
		LoadingScreen.gbz();
		CommandBuilder builder = Builder;
		SetSessionStateCommand command = builder.Build<SetSessionStateCommand>();
		command.Execute();
	}
	private static void DoNothing()
	{
	}
}
/// <summary>
/// Presenter whose player-data request loads clan and player data together.
/// </summary>
internal sealed class BootstrapStep : BattleStatsPresenter
{
	protected override void RequestPlayerData()
	{
		LoadClanAndPlayerData();
	}
}
