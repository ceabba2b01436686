/*
 * Runs the in-match pause menu as a modal popup screen that answers only to Escape. It becomes
 * usable after a ReadyGate signal: injection subscribes MarkReady, destruction unsubscribes it,
 * and Show fails until the signal arrives. Showing picks the widget variant by whether the local
 * player is an active target, notifies the OnShown listeners and pauses the game, while Hide hides
 * the widget and unpauses. Widget buttons lead to the confirm, cancel and teleport handlers, which
 * play a select sound and close the screen.
 */
using Fabric;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.IoC;
using System;
using System.Runtime.CompilerServices;

internal sealed class PauseMenuController2
:   IWaitForFrameworkDestruction, IComponent, IInjectionListener, IGuiScreenView, IGuiScreen
{
    // Fields
    private PauseMenuWidgetSimulation _widget;
    private bool _isReady;
    /// <summary>
    /// Starts as an empty delegate so that Show can invoke it with no listeners added.
    /// </summary>
    private Action _onShown = delegate { };
    private PauseStateService _pauseService;
    private CommandBuilder _commandFactory;
    private ScreenNavigator _screenNavigator;
    private TargetHandlerRegistry _configProvider;
    private ActiveTargetChecker _targetResolver;
    private TargetingService _playerProvider;
    private CubeDamageHandler _matchController;
    private ReadyGate _frameworkEvents;

    // Methods
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnShown(Action action)
    {
        // Synchronized so that concurrent add and remove calls on the listener chain don't
        // interleave.
        this._onShown += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnShown(Action action)
    {
        this._onShown -= action;
    }

    // Properties
    [Inject]
    public PauseStateService PauseService
    {
        private get
        {
            return this._pauseService;
        }
        set
        {
            this._pauseService = value;
        }
    }


    [Inject]
    public CommandBuilder CommandFactory
    {
        private get
        {
            return this._commandFactory;
        }
        set
        {
            this._commandFactory = value;
        }
    }


    [Inject]
    public ScreenNavigator ScreenNavigator
    {
        private get
        {
            return this._screenNavigator;
        }
        set
        {
            this._screenNavigator = value;
        }
    }


    [Inject]
    public TargetHandlerRegistry ConfigProvider
    {
        private get
        {
            return this._configProvider;
        }
        set
        {
            this._configProvider = value;
        }
    }


    [Inject]
    public ActiveTargetChecker TargetResolver
    {
        private get
        {
            return this._targetResolver;
        }
        set
        {
            this._targetResolver = value;
        }
    }


    [Inject]
    public TargetingService PlayerProvider
    {
        private get
        {
            return this._playerProvider;
        }
        set
        {
            this._playerProvider = value;
        }
    }


    [Inject]
    public CubeDamageHandler MatchController
    {
        private get
        {
            return this._matchController;
        }
        set
        {
            this._matchController = value;
        }
    }

    [Inject]
    public ReadyGate FrameworkEvents
    {
        private get
        {
            return this._frameworkEvents;
        }
        set
        {
            this._frameworkEvents = value;
        }
    }

    // Methods
    public void SetWidget(PauseMenuWidgetSimulation widget)
    {
        this._widget = widget;
    }

    /// <summary>
    /// Screen traits: pause menu type, off-screen top bar, Escape only, a modal popup with no
    /// background, not fullscreen. SetFocus does nothing.
    /// </summary>
    public GuiScreens GetScreenType()
    {
        return GuiScreens.PauseMenu;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool IsModal()
    {
        return true;
    }

    public bool HasBackground()
    {
        return false;
    }

    public void SetFocus(bool focused)
    {
    }

    public bool IsFullscreen()
    {
        return false;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Popup;
    }

    public void OnDependenciesInjected()
    {
        this.FrameworkEvents.Subscribe(new Action(this.MarkReady));
    }

    public void OnFrameworkDestroyed()
    {
        // A new delegate for the same instance method compares equal, so this removes the one
        // added at injection.
        this.FrameworkEvents.Unsubscribe(new Action(this.MarkReady));
    }

    public ScreenOpenResult Show()
    {
        if (!this._isReady)
        {
            // Before the ready signal the screen refuses to open and nothing is paused.
            return ScreenOpenResult.Fail;
        }

        // When the local player is an active target the full menu is shown. Otherwise the variant
        // without a close button is used.
        if (this.TargetResolver.IsActive(Simulation.Hardware.Weapons.TargetType.Player, this.PlayerProvider.GetLocalPlayerId()))
        {
            this._widget.Show(PauseMenuWidgetSimulation.Visibility.Full);
        }
        else
        {
            this._widget.Show(PauseMenuWidgetSimulation.Visibility.NoCloseButton);
        }
        // Listeners run before the game is paused.
        this._onShown();
        this.PauseService.SetPaused(true);
        return ScreenOpenResult.Ok;
    }

    public bool Hide()
    {
        this._widget.Hide();
        this.PauseService.SetPaused(false);
        return true;
    }

    public bool IsActive()
    {
        // BindWidget stores null when the binding isn't a PauseMenuWidgetSimulation, so a missing
        // widget counts as inactive.
        if (this._widget == null)
        {
            return false;
        }
        return this._widget.IsActive();
    }

    public void BindWidget(IViewBinding binding)
    {
        this.SetWidget(binding as PauseMenuWidgetSimulation);
    }

    public void OnButtonPressed(ButtonType buttonType)
    {
        // Other button types are ignored.
        if (buttonType == ButtonType.Confirm)
        {
            this.OnConfirmPressed();
        }
        else if (buttonType == ButtonType.Cancel)
        {
            this.OnCancelPressed();
        }
        else if (buttonType == ButtonType.Teleport)
        {
            this.OnTeleportPressed();
        }
    }

    private void OnConfirmPressed()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        // Sets the session state to true, closes this screen, blocks keyboard shortcuts and stops
        // the match controller, in that order.
        this.CommandFactory.Build<SetSessionStateCommand>().Inject(true).Execute();
        this.ScreenNavigator.CloseEndCurrentScreen();


        this.ScreenNavigator.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        this.MatchController.Stop();
    }

    private void OnCancelPressed()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        this.ScreenNavigator.CloseEndCurrentScreen();
    }

    private void OnTeleportPressed()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        TeleportCommand command = this.CommandFactory.Build<TeleportCommand>();
        command.Execute();
        // The teleport command runs first, and the screen is closed only if it is still the
        // current one, so a screen that became current in the meantime is left open.
        if (this.ScreenNavigator.CurrentScreen() == this.GetScreenType())
        {
            this.ScreenNavigator.CloseEndCurrentScreen();
        }
    }

    private void MarkReady()
    {
        // Never reset, so after the first signal Show always gets past the readiness check.
        this._isReady = true;
    }
}
