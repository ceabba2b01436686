/*
 * Runs the pause menu screen: fixed settings (overlay layer, modal, Esc-only shortcuts, top bar
 * off screen), plus Show, Hide and button handling. Show chooses the tutorial or normal widget
 * layout, notifies the onShown listeners and pauses through PauseStateService; Hide hides the
 * widget and unpauses. Each button plays the select sound and closes the current screen through
 * ScreenNavigator. Confirm, SkipTutorial and Teleport also run their own command or white-out
 * first. Show and Hide use the widget without a null check, so one must be bound first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Fabric;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.Tasks;

internal sealed class PauseMenuComponent : IComponent, IGuiScreenView, IGuiScreen
{
    private PauseMenuWidgetSimulation widget;

    private PauseStateService inputLock;

    private CommandBuilder commandBuilder;

    private ScreenNavigator shortCut;

    private TargetHandlerRegistry guiScreen;

    private ActiveTargetChecker flow;

    private TargetingService teamRules;

    private GameStateService2 tutorial;

    private IStartupTask input;

    private ITutorialStatus platformInfo;

    /// <summary>
    /// Starts as an empty lambda, so Show can invoke it with no null check.
    /// </summary>
    private Action onShown = () => { };

    public PauseMenuComponent()
    {
    }

    /// <summary>
    /// Synchronized locks on this instance while a listener is combined or removed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnShown(Action listener)
    {
        onShown += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnShown(Action listener)
    {
        onShown -= listener;
    }

    [Inject]
    public PauseStateService InputLock
    {
        private get
        {
            return inputLock;
        }

        set
        {
            inputLock = value;
        }
    }

    [Inject]
    public CommandBuilder CommandBuilder
    {
        private get
        {
            return commandBuilder;
        }

        set
        {
            commandBuilder = value;
        }
    }

    [Inject]
    public ScreenNavigator ShortCut
    {
        private get
        {
            return shortCut;
        }

        set
        {
            shortCut = value;
        }
    }

    [Inject]
    public TargetHandlerRegistry GuiScreen
    {
        private get
        {
            return guiScreen;
        }

        set
        {
            guiScreen = value;
        }
    }

    [Inject]
    public ActiveTargetChecker Flow
    {
        private get
        {
            return flow;
        }

        set
        {
            flow = value;
        }
    }

    [Inject]
    public TargetingService TeamRules
    {
        private get
        {
            return teamRules;
        }

        set
        {
            teamRules = value;
        }
    }

    [Inject]
    public GameStateService2 Tutorial
    {
        private get
        {
            return tutorial;
        }

        set
        {
            tutorial = value;
        }
    }

    [Inject]
    public IStartupTask Input
    {
        private get
        {
            return input;
        }

        set
        {
            input = value;
        }
    }

    [Inject]
    internal ITutorialStatus PlatformInfo
    {
        private get
        {
            return platformInfo;
        }

        set
        {
            platformInfo = value;
        }
    }

    /// <summary>
    /// BindWidget also calls this; passing null makes IsActive return false.
    /// </summary>
    public void SetWidget(PauseMenuWidgetSimulation pauseWidget)
    {
        widget = pauseWidget;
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
    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Overlay;
    }

    [SpecialName]
    public bool GetIsModal()
    {
        return true;
    }

    [SpecialName]
    public bool GetKeepsHudVisible()
    {
        return false;
    }

    [SpecialName]
    public bool GetAllowsBack()
    {
        return false;
    }

    public void SetFocused(bool focused)
    {
    }

    public ScreenOpenResult Show()
    {
        // The tutorial layout is chosen whenever the injected ITutorialStatus reports that it is
        // active.
        if (PlatformInfo.IsActive())
        {
            widget.Show(PauseMenuWidgetSimulation.ecc.Tutorial);
        }
        else
        {
            widget.Show(PauseMenuWidgetSimulation.ecc.Normal);
        }

        onShown();
        InputLock.SetPaused(true);
        return ScreenOpenResult.Normal;
    }

    public bool Hide()
    {
        widget.Hide();
        InputLock.SetPaused(false);
        return true;
    }

    /// <summary>
    /// Returns false until a widget is bound, and also after BindWidget was given a view that is
    /// not a PauseMenuWidgetSimulation.
    /// </summary>
    public bool IsActive()
    {
        if (widget == null)
        {
            return false;
        }

        return widget.IsActive();
    }

    /// <summary>
    /// The as-cast leaves widget null for any other view type instead of throwing.
    /// </summary>
    public void BindWidget(IViewBinding view)
    {
        SetWidget(view as PauseMenuWidgetSimulation);
    }

    /// <summary>
    /// Button types other than these four are ignored.
    /// </summary>
    public void OnButtonPressed(ButtonType button)
    {
        switch (button)
        {
        case ButtonType.Confirm:
        {
            OnConfirmPressed();
            break;
        }

        case ButtonType.SkipTutorial:
        {
            OnSkipTutorialPressed();
            break;
        }

        case ButtonType.Cancel:
        {
            OnCancelPressed();
            break;
        }

        case ButtonType.Teleport:
        {
            OnTeleportPressed();
            break;
        }
        }
    }

    /// <summary>
    /// Runs SetSessionStateCommand with true, closes the menu, then blocks all keyboard shortcuts.
    /// </summary>
    private void OnConfirmPressed()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        CommandBuilder.Build<SetSessionStateCommand>().Inject(true).Execute();
        ShortCut.CloseEndCurrentScreen();
        ShortCut.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
    }

    /// <summary>
    /// Marks the tutorial complete through its command, then closes the menu and blocks keyboard
    /// shortcuts, the same way Confirm does.
    /// </summary>
    private void OnSkipTutorialPressed()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        CommandBuilder.Build<SimulationTutorialCompleteCommand>().Execute();
        ShortCut.CloseEndCurrentScreen();
        ShortCut.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
    }

    /// <summary>
    /// Only plays the sound and closes the screen; no command runs and the shortcut mode stays as
    /// it was.
    /// </summary>
    private void OnCancelPressed()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        ShortCut.CloseEndCurrentScreen();
    }

    private void OnTeleportPressed()
    {
        EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.UIButtonSelect));
        // The teleport command runs only if InsteadOfFadeTo_WhiteOut is set after StartWhiteOut.
        // In both cases DelayedHideRoutine ends the white-out 2.5 seconds later.
        Tutorial.StartWhiteOut();
        if (Tutorial.InsteadOfFadeTo_WhiteOut)
        {
            TeleportCommand teleportCommand = CommandBuilder.Build<TeleportCommand>();
            teleportCommand.Execute();
        }

        ShortCut.CloseEndCurrentScreen();
        // The routine starts after the screen has closed, so the white-out lasts longer than the
        // menu.
        TaskRunner.Instance.Run(new Func<IEnumerator>(DelayedHideRoutine));
    }

    private IEnumerator DelayedHideRoutine()
    {
        yield return new WaitForSecondsEnumerator(2.5f);

        Tutorial.StopWhiteOut();
    }
}
