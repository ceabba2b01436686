/*
 * Drives the pause menu screen: the screen navigator asks it to show, hide or report state, and
 * the bound widget forwards button presses to OnButtonPressed. Show opens the menu only while the
 * pause lifecycle is active and the player's vehicle is an active target, then notifies listeners.
 * Each button handler plays the select sound, runs its command and closes the current screen.
 * Teleport also starts a white-out that a background task clears after 2.5 seconds. Collaborators
 * arrive by property injection and must be set before these calls.
 */
using Utility;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Tasks;
using System;
using Simulation;
using Simulation.Hardware.Weapons;

internal sealed class PauseMenuComponent2 : IComponent, IGuiScreenView, IGuiScreen
{
    public PauseMenuComponent2(GameEventObservable gameEventObservable)
    {
        _gameEventObservable = gameEventObservable;
    }

    /// <summary>
    /// Synchronized locks on this instance, so listener add and remove calls from different threads
    /// don't interleave.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddClosedListener(Action listener)
    {
        _onUpdated += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveClosedListener(Action listener)
    {
        _onUpdated -= listener;
    }

    /// <summary>
    /// The injected properties are write-only from outside; the private getters let the handlers
    /// below use the injected services.
    /// </summary>
    [Inject]
    public CommandBuilder Factory
    {
        private get { return _factory; }
        set { _factory = value; }
    }

    [Inject]
    public GameStateService2 GameState
    {
        private get { return _gameState; }
        set { _gameState = value; }
    }

    [Inject]
    public ScreenNavigator ScreenNavigator
    {
        private get { return _screenNavigator; }
        set { _screenNavigator = value; }
    }

    [Inject]
    public TargetingService TeamProvider
    {
        private get { return _teamProvider; }
        set { _teamProvider = value; }
    }

    [Inject]
    public ActiveTargetChecker TargetRules
    {
        private get { return _targetRules; }
        set { _targetRules = value; }
    }

    [Inject]
    public Lifecycle PauseRules
    {
        private get { return _pauseRules; }
        set { _pauseRules = value; }
    }

    [Inject]
    public CubeDamageHandler ResumeController
    {
        private get { return _resumeController; }
        set { _resumeController = value; }
    }

    [Inject]
    public IEventDispatcher HudLayout
    {
        private get { return _hudLayout; }
        set { _hudLayout = value; }
    }

    public void SetWidget(PauseMenuWidgetSimulation widget)
    {
        _widget = widget;
    }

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

    public bool ShouldAlwaysUpdate()
    {
        return true;
    }

    public bool ShouldPlaySound()
    {
        return false;
    }

    public bool IsStackable()
    {
        return false;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Full;
    }

    public void OnFocusChanged(bool focused) { }

    public ScreenOpenResult Show()
    {
        if (PauseRules.IsActive())
        {
            // The vehicle id from the targeting service is checked as a player target. If it is
            // inactive, the screen reports Hide and the widget is left untouched.
            if (TargetRules.IsActive(TargetType.Player, TeamProvider.GetVehicleID()))
            {
                _widget.Show(PauseMenuWidgetSimulation.PauseMenuState.Options);
                // Listeners added through AddClosedListener run here, each time the menu is
                // displayed.
                _onUpdated();
                return ScreenOpenResult.Display;
            }
        }
        return ScreenOpenResult.Hide;
    }

    public bool Hide()
    {
        _widget.Hide();
        return true;
    }
    
    public bool IsActive()
    {
        // A widget may never have been bound, or BindView may have received a widget of another
        // type, in which case the as cast left it null.
        if (_widget == null)
        {
            return false;
        }

        return _widget.IsActive();
    }

    public void BindView(IViewBinding widget)
    {
        SetWidget(widget as PauseMenuWidgetSimulation);
    }

    public void OnButtonPressed(ButtonType buttonType)
    {
        // Button types other than the five handled here are ignored.
        if (buttonType == ButtonType.QuitGame)
        {
            OnQuitPressed();
        }
        else if(buttonType == ButtonType.Confirm)
        {
            OnConfirmQuitPress();
        }
        else if (buttonType == ButtonType.Cancel)
        {
            OnCancelQuitPress();
        }
        else if(buttonType == ButtonType.Teleport)
        {
            OnTeleportPress();
        }
        else if(buttonType == ButtonType.Surrender)
        {
            OnSurrenderPress();
        }
    }

    public void OnQuitPressed()
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        // Quit does not end the session; it only opens the confirmation dialog, whose Confirm and
        // Cancel buttons come back through OnButtonPressed.
        _widget.ShowConfirmQuitDialog(true);
    }

    void OnCancelQuitPress()
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        ScreenNavigator.CloseEndCurrentScreen();
    }

    void OnConfirmQuitPress()
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));

        Factory.Build<SetSessionStateCommand>().Inject(true).Execute();

        _gameEventObservable.Dispatch();

        ScreenNavigator.CloseEndCurrentScreen();

        ResumeController.Stop();
    }

    void OnTeleportPress()
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));

        GameState.StartWhiteOut();

        // The teleport command is built and run only when the game state service reports the
        // white-out flag after StartWhiteOut; the screen closes either way.
        if(GameState.InsteadOfFadeTo_WhiteOut)
        {
            TeleportCommand teleportCommand = Factory.Build<TeleportCommand>();
            teleportCommand.Execute();
        }

        ScreenNavigator.CloseEndCurrentScreen();

        // The fade runs as a task so the screen can close now, and StopWhiteOut follows 2.5
        // seconds later.
        TaskRunner.Instance.Run(new Func<IEnumerator>(FadeWhiteOutOff));
    }

    void OnSurrenderPress()
    {
        Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));

        SurrenderCommand surrenderCommand = Factory.Build<SurrenderCommand>();
        // The surrender command is given the same vehicle id that Show checked.
        surrenderCommand.Inject(TeamProvider.GetVehicleID()).Execute();

        ScreenNavigator.CloseEndCurrentScreen();
    }

    IEnumerator FadeWhiteOutOff()
    {
        yield return new WaitForSecondsEnumerator(2.5f);

        GameState.StopWhiteOut();
    }

    readonly GameEventObservable _gameEventObservable;
    PauseMenuWidgetSimulation _widget;
    CommandBuilder _factory;
    GameStateService2 _gameState;
    ScreenNavigator _screenNavigator;
    TargetingService _teamProvider;
    ActiveTargetChecker _targetRules;
    Lifecycle _pauseRules;
    CubeDamageHandler _resumeController;
    IEventDispatcher _hudLayout;
    /// <summary>
    /// Starting from an empty delegate keeps _onUpdated non-null, so Show can invoke it with no
    /// listeners registered.
    /// </summary>
    Action _onUpdated = delegate () { };
}
