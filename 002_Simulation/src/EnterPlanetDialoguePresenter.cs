/*
 * Presents the enter-planet dialogue as a GUI screen, with Show and Hide driving the bound
 * dialogue and button presses arriving through OnButtonPressed. Show first marks all three game
 * modes as PlayerLevelTooLow and raises the show listeners. It then replaces those states with the
 * results of the injected availability rules. BindDialogue must be called before Show or Hide,
 * because both use the dialogue without a null check. Confirm records a value and starts a room
 * submission command, and Cancel closes the current screen.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class EnterPlanetDialoguePresenter : Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    private Mothership.EnterPlanetDialogue _enterPlanetDialogue;
    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check.
    /// </summary>
    private Action _onShow = delegate { };

    /// <summary>
    /// Adding and removing listeners lock on this instance, so concurrent subscriptions do not lose
    /// updates.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddShowListener(Action listener)
    {
        _onShow += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveShowListener(Action listener)
    {
        _onShow -= listener;
    }

    #region Implement IDependencio Injected
    [Inject]
    public NormalAvailability BattleOnlineRules
    {
        private get;
        set;
    }

    [Inject]
    public SuddenDeathAvailability NavigationService
    {
        private get;
        set;
    }

    [Inject]
    public PlayerLevelGate RankedRules
    {
        private get;
        set;
    }

    [Inject]
    public PitAvailability Inventory
    {
        private get;
        set;
    }

    [Inject]
    public TeamDeathMatchAvailability TeamDeathMatchRules
    {
        private get;
        set;
    }

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get;
        set;
    }

    [Inject]
    public GameSessionState ScreenManager
    {
        private get;
        set;
    }

    [Inject]
    public CommandBuilder ContextBuilder
    {
        private get;
        set;
    }

    #endregion

    public GuiScreens GetScreenType() { return GuiScreens.EnterPlanetDialogue; }
    public TopBarStyle GetTopBarStyle() { return TopBarStyle.FullScreenInterface; }
    public ShortCutMode GetShortCutMode() { return ShortCutMode.AllShortCuts; }
    public bool UsesTopBar() { return true; }
    public bool IgnoresScreenShown() { return false; }
    public void SetHidden(bool hidden) { }
    public ScreenLayer GetLayer() { return ScreenLayer.Normal; }
    public bool IsCloseable() { return false; }

    public void BindDialogue(Mothership.EnterPlanetDialogue dialogue)
    {
        _enterPlanetDialogue = dialogue;
    }

    public bool IsActive()
    {
        // Reports inactive until a dialogue has been bound.
        if (_enterPlanetDialogue == null)
            return false;
        
        return _enterPlanetDialogue.IsActive();
    }

    public ScreenOpenResult Show()
    {
        _enterPlanetDialogue.Show();
        // All three modes show PlayerLevelTooLow while the show listeners run;
        // SetEnterPlanetDialogAvailabilities then overwrites them with the rules' results.
        _enterPlanetDialogue.SetBattleOnlineAvailability(GameModeAvailabilityState.PlayerLevelTooLow);
        _enterPlanetDialogue.SetRankedModeAvailability(GameModeAvailabilityState.PlayerLevelTooLow);
        _enterPlanetDialogue.SetTeamDeathMatchAvailability(GameModeAvailabilityState.PlayerLevelTooLow);
        _onShow();
        SetEnterPlanetDialogAvailabilities();
        return ScreenOpenResult.Normal;
    }

    public bool Hide()
    {
        _enterPlanetDialogue.Hide();
        return true;
    }

    private void SetEnterPlanetDialogAvailabilities()
    {
        // Each mode's state comes from the GetAvailability of its own injected rule object.
        _enterPlanetDialogue.SetBattleOnlineAvailability(BattleOnlineRules.GetAvailability());
        _enterPlanetDialogue.SetRankedModeAvailability(RankedRules.GetAvailability());
        _enterPlanetDialogue.SetTeamDeathMatchAvailability(TeamDeathMatchRules.GetAvailability());
    }

    // When it clicks in one button
    internal void OnButtonPressed(object actionId)
    {
        // Action ids of any type other than ButtonType are ignored.
        if (actionId.GetType() != typeof(ButtonType))
            return;

        ButtonType buttonType = (ButtonType)actionId;

        if (buttonType == ButtonType.Confirm)
        {
            HandleConfirmButton();
            return;
        }

        // ButtonType values other than Confirm and Cancel do nothing.
        if (buttonType == ButtonType.Cancel)
        {
            ScreenManager.CloseCurrentScreen(true);
        }
    }

    internal void ShowToast(string score)
    {
        // Despite its name, this only records the string through Telemetry.SaveFirstValue and
        // displays nothing here.
        Telemetry.SaveFirstValue(score);
    }

    private void HandleConfirmButton()
    {
        ShowToast(ObfuscatedStrings.GetString(1517081332));

        // The command is built through the injected CommandBuilder, given the room options and
        // executed at once.
        LobbyRoomOptions roomOptions = new LobbyRoomOptions(ObfuscatedStrings.GetString(1517081315), false);
        ContextBuilder.Build<SubmitRequestCommand>().Inject(roomOptions).Execute();
    }
}
