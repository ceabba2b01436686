/*
 * Screen entry for test mode. Its fixed answers place it in the in-game layer, with the top bar
 * off screen and Esc as the only shortcut, and it always reports itself inactive. Show asks
 * PreGameValidator whether starting is allowed. If so, it submits a test mode lobby room request
 * and returns TestMode; otherwise it returns Battle and starts nothing.
 */
using Fabric;
using Simulation.Hardware.Weapons;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal class TestModeScreen : Svelto.ES.Legacy.IComponent, IGuiScreenView, IScreenBehaviour
{
	private PlatformInfo screenManager;

	private CommandBuilder container;

	private GameSessionState topBarService;

	private PreGameValidator modeChecker;

	[Svelto.IoC.Inject]
	public PlatformInfo ScreenManager
	{
		private get
		{
			return this.screenManager;
		}
		set
		{
			this.screenManager = value;
		}
	}

	[Svelto.IoC.Inject]
	public CommandBuilder Container
	{
		protected get
		{
			return this.container;
		}
		set
		{
			this.container = value;
		}
	}

	[Svelto.IoC.Inject]
	public GameSessionState TopBarService
	{
		private get
		{
			return this.topBarService;
		}
		set
		{
			this.topBarService = value;
		}
	}

	[Svelto.IoC.Inject]
	public PreGameValidator ModeChecker
	{
		protected get
		{
			return this.modeChecker;
		}
		set
		{
			this.modeChecker = value;
		}
	}

	public GuiScreens GetScreenType()
	{
		return GuiScreens.TestMode;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyEsc;
	}

	public bool IsFullScreen()
	{
		return false;
	}

	public bool HasBackground()
	{
		return false;
	}

	/// <summary>
	/// Ignores the flag, so IsActive keeps returning false.
	/// </summary>
	public void SetIsActive(bool a)
	{

	}

	public bool IsOverlay()
	{
		return false;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.ShowInGame;
	}

	public bool IsActive()
	{
		return false;
	}

	public virtual ScreenOpenResult Show()
	{
		if (this.ModeChecker.CanStart())
		{
			this.StartTestMode();
			return ScreenOpenResult.TestMode;
		}
		return ScreenOpenResult.Battle;
	}

	public bool Hide()
	{
		return true;
	}

	/// <summary>
	/// Building the command through the container gives it its injected dependencies. The room name
	/// comes from a keyed string lookup, and the second option is false.
	/// </summary>
	protected void StartTestMode()
	{
		LobbyRoomOptions options = new LobbyRoomOptions(ObfuscatedStrings.GetString(1517035133), false, GameModeType.TestMode);
		Container.Build<SubmitRequestCommand>().Inject(options).Execute();
	}

    private void RefreshSession()
    {
        this.TopBarService.CloseCurrentScreen(true);
    }
}
