/*
 * Command that moves from a battle to its results: it marks the outcome as having a result,
 * disables the HUD presenter, and shows the battle stats screen, in that order, using three
 * injected services.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class OpenBattleStatsCommand : ICommand
{
    [Inject]
    public GameOutcome BattleHud
    {
        private get
        {
            return this.battleHud;
        }
        set
        {
            this.battleHud = value;
        }
    }

    [Inject]
    public ScreenNavigator ScreenNavigator
    {
        private get
        {
            return this.screenNavigator;
        }
        set
        {
            this.screenNavigator = value;
        }
    }

    [Inject]
    public HudPresenter InputLock
    {
        private get
        {
            return this.inputLock;
        }
        set
        {
            this.inputLock = value;
        }
    }

    public void Execute()
    {
        this.BattleHud.SetHasResult(true);
        this.InputLock.SetEnabled(false);
        this.ScreenNavigator.ShowScreen(GuiScreens.BattleStatsScreen);
    }

    private GameOutcome battleHud;

    private ScreenNavigator screenNavigator;

    private HudPresenter inputLock;
}
