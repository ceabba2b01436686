/*
 * Controller for the full-screen pause menu popup, bound to a PauseMenuWidgetSimulation. Show
 * opens the widget only while the weapon lifecycle is active and the local player is an active
 * Player target. Otherwise it returns Back. Button presses map to three actions. Quit sets the
 * session state, closes the screen, dispatches the quit observable and stops ScreenFlow. Resume
 * closes the screen. Teleport starts a white-out, may run TeleportCommand, closes the screen and
 * ends the white-out 2.5 seconds later.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Fabric;
using Svelto.IoC;
using Svelto.Tasks;

internal sealed class PauseMenuController3: Svelto.ES.Legacy.IComponent, IGuiScreenView, IGuiScreen
{
	private GameEventObservable quitObservable;

	private PauseMenuWidgetSimulation widget;

	/// <summary>
	/// Starts as an empty delegate, so invoking it never needs a null check.
	/// </summary>
	private Action onClosed;

	private CommandBuilder commandBuilder;

	private GameStateService2 settingsStore;

	private ScreenNavigator hud;

	private TargetingService player;

	private ActiveTargetChecker targetFinder;

	private Lifecycle weaponState;

	private CubeDamageHandler screenFlow;

	public PauseMenuController3(GameEventObservable gameEventObservable)
	{
		this.onClosed = delegate { };
		this.quitObservable = gameEventObservable;
	}

	/// <summary>
	/// Synchronized locks on this instance, so concurrent add and remove calls do not lose updates
	/// to the combined delegate.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddClosedListener(Action a)
	{
		this.onClosed = (Action)Delegate.Combine(this.onClosed, a);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveClosedListener(Action a)
	{
		this.onClosed = (Action)Delegate.Remove(this.onClosed, a);
	}

	[Inject]
	public CommandBuilder CommandBuilder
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
	public GameStateService2 SettingsStore
	{
		private get
		{
			return this.settingsStore;
		}
		set
		{
			this.settingsStore = value;
		}
	}

	[Inject]
	public ScreenNavigator Hud
	{
		private get
		{
			return this.hud;
		}
		set
		{
			this.hud = value;
		}
	}

	[Inject]
	public TargetingService Player
	{
		private get
		{
			return this.player;
		}
		set
		{
			this.player = value;
		}
	}

	[Inject]
	public ActiveTargetChecker TargetFinder
	{
		private get
		{
			return this.targetFinder;
		}
		set
		{
			this.targetFinder = value;
		}
	}

	[Inject]
	public Lifecycle WeaponState
	{
		private get
		{
			return this.weaponState;
		}
		set
		{
			this.weaponState = value;
		}
	}

	[Inject]
	public CubeDamageHandler ScreenFlow
	{
		private get
		{
			return this.screenFlow;
		}
		set
		{
			this.screenFlow = value;
		}
	}

	[SpecialName]
	public bool CanQuitWhilePaused()
	{
		return false;
	}

	public void AssignWidget(PauseMenuWidgetSimulation widget)
	{
		this.widget = widget;
	}

	[SpecialName]
	public GuiScreens GetScreenType()
	{
		return GuiScreens.PauseMenu;
	}

	[SpecialName]
	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	[SpecialName]
	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyEsc;
	}

	[SpecialName]
	public bool IsFullScreen()
	{
		return true;
	}

	[SpecialName]
	public bool IsOverlay()
	{
		return false;
	}

	public void SetVisible(bool visible)
	{
	}

	[SpecialName]
	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Popup;
	}

	/// <summary>
	/// When both checks pass, it shows the widget, invokes the closed listeners at once and returns
	/// None. Otherwise it returns Back and leaves the widget untouched.
	/// </summary>
	public ScreenOpenResult Show()
	{
		if (this.WeaponState.IsActive() && this.TargetFinder.IsActive(Simulation.Hardware.Weapons.TargetType.Player, this.Player.GetLocalPlayerId()))
		{
			this.widget.Show(PauseMenuWidgetSimulation.ecc.None);
			this.onClosed();
			return ScreenOpenResult.None;
		}
		return ScreenOpenResult.Back;
	}

	public bool Hide()
	{
		this.widget.Hide();
		return true;
	}

	public bool IsActive()
	{
		// Reports false while no widget is bound.
		return !(this.widget == null) && this.widget.IsActive();
	}

	/// <summary>
	/// A binding that is not a PauseMenuWidgetSimulation leaves the widget null.
	/// </summary>
	public void Bind(IViewBinding binding)
	{
		this.AssignWidget(binding as PauseMenuWidgetSimulation);
	}

	/// <summary>
	/// Button types other than Confirm, Cancel and Teleport are ignored.
	/// </summary>
	public void OnButtonPressed(ButtonType buttonType)
	{
		if (buttonType == ButtonType.Confirm)
		{
			this.QuitGame();
		}
		else if (buttonType == ButtonType.Cancel)
		{
			this.ResumeGame();
		}
		else if (buttonType == ButtonType.Teleport)
		{
			this.Teleport();
		}
	}

	private void ResumeGame()
	{
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
		this.Hud.CloseEndCurrentScreen();
	}

	private void QuitGame()
	{
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
		// SetSessionStateCommand runs with true before the screen closes. The quit observable is
		// dispatched and ScreenFlow is stopped only after that, in that order.
		this.CommandBuilder.Build<SetSessionStateCommand>().Inject(true).Execute();
		this.Hud.CloseEndCurrentScreen();
		this.quitObservable.Dispatch();
		this.ScreenFlow.Stop();
	}

	private void Teleport()
	{
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
		// White-out starts first. TeleportCommand runs only if InsteadOfFadeTo_WhiteOut is true
		// after StartWhiteOut. Either way the screen closes and a task is started to end the
		// white-out.
		this.SettingsStore.StartWhiteOut();
		if (this.SettingsStore.InsteadOfFadeTo_WhiteOut)
		{
			TeleportCommand teleportCommand = this.CommandBuilder.Build<TeleportCommand>();
			teleportCommand.Execute();
		}
		this.Hud.CloseEndCurrentScreen();
		TaskRunner.Instance.Run(new Func<IEnumerator>(this.DelayedTeleport));
	}

	/// <summary>
	/// Runs on TaskRunner. After a 2.5 second wait, StopWhiteOut ends the white-out begun in
	/// Teleport.
	/// </summary>
	private IEnumerator DelayedTeleport()
	{
		yield return new Svelto.Tasks.WaitForSecondsEnumerator(2.5f);
		this.SettingsStore.StopWhiteOut();
	}
}
