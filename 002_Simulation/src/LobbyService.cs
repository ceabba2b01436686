using Svelto.IoC;

internal sealed class LobbyService : IGuiScreenView, avc
{
	private bool active;

	private bool connecting;

	private bool inQueue;

	private int lobbyGroupId;

	[Inject]
	internal MatchmakingController Matchmaking { private get; set; }

	public GuiScreens GetScreenType()
	{
		return GuiScreens.BattleCountdown;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.OnlyGUINoSwitching;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Normal;
	}

	public ScreenOpenResult Show()
	{
		active = true;
		inQueue = false;
		Matchmaking.CheckQuitPenalty();
		return ScreenOpenResult.Normal;
	}

	public bool Hide()
	{
		active = false;
		return true;
	}

	public bool IsActive()
	{
		return active;
	}

	internal bool IsInQueue()
	{
		return active && inQueue && !connecting;
	}

	internal int GetLobbyGroupId()
	{
		return lobbyGroupId;
	}

	public void rru()
	{
		connecting = true;
	}

	public void rrv()
	{
		connecting = false;
	}

	public void rro()
	{
		inQueue = true;
	}

	public void rsb(int lobbyGroupId)
	{
		this.lobbyGroupId = lobbyGroupId;
	}

	public void rrp()
	{
		inQueue = false;
		connecting = false;
	}
}
