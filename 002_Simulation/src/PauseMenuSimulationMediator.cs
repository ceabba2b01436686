/*
 * Drives the in-match pause screen. The screen navigator opens and closes it through the screen
 * interface, and it routes button presses to disconnecting, closing or self-destructing.
 * Initialize binds the widget that the other members use, so it must run before Show, Hide or the
 * ready gate firing. Show picks the classic layout or a respawn chooser, then notifies show
 * listeners.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Fabric;
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Tasks;

sealed class PauseMenuSimulationMediator : IWaitForFrameworkDestruction, IComponent, IInjectionListener, IGuiScreenView, IGuiScreen
{
    public PauseMenuSimulationMediator(GameEventObservable selfDestructObservable)
    {
        // Dispatched when a self-destruct confirm runs while the white-out flag is set.
        _selfDestructObservable = selfDestructObservable;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddShownListener(Action action)
    {
        _onShowAction += action;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveShownListener(Action action)
    {
        _onShowAction -= action;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Self-destruct buttons are enabled when the ready gate fires. The handler is unsubscribed
        // again on framework destruction.
        readyGate.Subscribe(EnableSelfDestructButtons);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        readyGate.Unsubscribe(EnableSelfDestructButtons);
    }

    [Inject]
    public CommandBuilder commandFactory { private get; set; }

    [Inject]
    public GameStateService2 gamePlayState { private get; set; }

    [Inject]
    public ScreenNavigator screenNavigator { private get; set; }

    [Inject]
    public TargetHandlerRegistry targetHandlerRegistry { private get; set; }

    [Inject]
    public ActiveTargetChecker activeTargetChecker { private get; set; }

    [Inject]
    public TargetingService targetingService { private get; set; }

    [Inject]
    public ReadyGate readyGate { private get; set; }

    [Inject]
    public IEventDispatcher networkEventSender { private get; set; }

    public void BindPauseMenuWidget(PauseMenuWidgetSimulation pauseMenu)
    {
        _pauseMenu = pauseMenu;
    }

    void EnableSelfDestructButtons()
    {
        var items = _pauseMenu.selfDestructClassicButtons;
        foreach (var item in items)
        {
            item.isEnabled = true;
        }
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

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Overlay;
    }

    public bool IsFullScreen()
    {
        return true;
    }

    public bool HasBackground()
    {
        return false;
    }

    public void OnVisibilityChanged(bool visible)
    {
    }

    public bool IsAdditive()
    {
        return false;
    }

    public ScreenOpenResult Show()
    {
        // The classic layout is shown while the local player is an active target; otherwise the
        // respawn chooser is shown.
        if (activeTargetChecker.IsActive(TargetType.Player, targetingService.GetLocalPlayerId()))
        {
            _pauseMenu.Show(PauseMenuWidgetSimulation.ecc.Classic);
        }
        else
        {
            _pauseMenu.Show(PauseMenuWidgetSimulation.ecc.ChooseRespawn);
        }

        // Listeners run after the widget is shown. The empty initial delegate means this call
        // needs no null check.
        _onShowAction();
        return ScreenOpenResult.Success;
    }

    public bool Hide()
    {
        _pauseMenu.Hide();
        return true;
    }

    public bool IsActive()
    {
        // False until a widget is bound, so this can be queried before Initialize.
        if (_pauseMenu == null)
            return false;
        return _pauseMenu.IsActive();
    }

    public void Initialize(IViewBinding view)
    {
        // The as-cast binds null for a view that is not a PauseMenuWidgetSimulation.
        BindPauseMenuWidget(view as PauseMenuWidgetSimulation);
    }

    public void OnButtonPressed(ButtonType type)
    {
        // Button types other than these four are ignored.
        if (type == ButtonType.Confirm)
            ConfirmClick();
        else if (type == ButtonType.Cancel)
            CancelClick();
        else if (type == ButtonType.Teleport)
            TeleportClick();
        else if (type == ButtonType.SelfDestructConfirm)
            SelfDestructConfirmClick();
    }

    void CancelClick()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));

        screenNavigator.CloseEndCurrentScreen();
    }

    void TeleportClick()
    {
        // The teleport button only opens the classic self-destruct confirmation dialog.
        _pauseMenu.ShowClassicConfirmSelfDestructDialog(true);
    }

    void SelfDestructConfirmClick()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));

        gamePlayState.StartWhiteOut();

        // Shutdown happens only when the game-state service reports this flag after the white-out
        // has started.
        if (gamePlayState.InsteadOfFadeTo_WhiteOut)
        {
            _selfDestructObservable.Dispatch();

            ClassicModeShutdownCommand shutdownCommand = commandFactory.Build<ClassicModeShutdownCommand>();
            shutdownCommand.Execute();
        }

        screenNavigator.CloseEndCurrentScreen();

        // The white-out is stopped 2.5 seconds later whichever branch ran, and the screen is
        // already closed by then.
        TaskRunner.Instance.Run(SelfDestructCoroutine);
    }

    IEnumerator SelfDestructCoroutine()
    {
        yield return new WaitForSecondsEnumerator(2.5f);
        gamePlayState.StopWhiteOut();
    }

    void ConfirmClick()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        // The session state is set and the screen closed before the disconnect event names the
        // local player as having lost.
        commandFactory.Build<SetSessionStateCommand>().Inject(true).Execute();
        screenNavigator.CloseEndCurrentScreen();
        networkEventSender.SendEvent(NetworkEvent.ClientDisconnecting, new GameLostDependency(targetingService.GetLocalPlayerId()));
    }

    readonly GameEventObservable _selfDestructObservable;
    PauseMenuWidgetSimulation _pauseMenu;
    Action _onShowAction = delegate { };
}
