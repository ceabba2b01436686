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

	public GuiScreens GetDefaultScreen()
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

	public bool __n5a334a07dde07290adfaf436()
	{
		return false;
	}

	public bool __n9d4d3bd0985350aedeeac81e()
	{
		return false;
	}

	public void SetIsActive(bool a)
	{

	}

	public bool IsOverlay()
	{
		return false;
	}

	public ScreenLayer __nc4cd1be69b984d0d0ebee02e()
	{
		return ScreenLayer.ShowInGame;
	}

	public bool __n2a1eaffef232efeaee1f63b5()
	{
		return false;
	}

	public virtual ScreenOpenResult __n3dfdacb0feea44daec98062e()
	{
		if (this.ModeChecker.CanStart())
		{
			this.StartTestMode();
			return ScreenOpenResult.TestMode;
		}
		return ScreenOpenResult.Battle;
	}

	public bool CanBeClosed()
	{
		return true;
	}

	protected void StartTestMode()
	{
		LobbyRoomOptions options = new LobbyRoomOptions(ObfuscatedStrings.GetString(1517035133), false, GameModeType.TestMode);
		Container.Build<SubmitRequestCommand>().Inject(options).Execute();
	}

    private void RefreshSession()
    {
        this.TopBarService.CloseCurrentScreen(true);
    }

	GuiScreens IGuiScreenView.GetScreenType() { return GetDefaultScreen(); }
	ScreenLayer IGuiScreenView.GetLayer() { return __nc4cd1be69b984d0d0ebee02e(); }
	ScreenOpenResult IGuiScreenView.Show() { return __n3dfdacb0feea44daec98062e(); }
	bool IGuiScreenView.Hide() { return CanBeClosed(); }
	bool IGuiScreenView.IsActive() { return __n2a1eaffef232efeaee1f63b5(); }
}
