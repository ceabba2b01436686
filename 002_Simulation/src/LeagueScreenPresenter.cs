/*
 * Shows the league screen and fills it from one service request. Show displays the view, starts
 * the load coroutine on TaskRunner and returns Yield. The coroutine then sets league, stars and
 * played state on the view. BindLeagueScreen must run before Show, because every screen call goes
 * through m_View.
 */
using System.Collections;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class LeagueScreenPresenter : IComponent, IGuiScreenView
{
	private uint m_CurrentLeague;

	private uint m_CurrentStars;

	private bool m_PlayedBefore;

	private Mothership.LeagueScreen m_View;

	[Inject]
	public GameSessionState LeagueService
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
	internal LoadingIndicator LoadingIndicator
	{
		private get;
		set;
	}

	public bool IsModal => false;

	public GuiScreens GetScreenType() => GuiScreens.LeagueScreen;

	public TopBarStyle GetTopBarStyle() => TopBarStyle.FullScreenInterface;

	public ShortCutMode GetShortCutMode() => ShortCutMode.OnlyGUINoSwitching;

	public ScreenLayer GetLayer() => ScreenLayer.Default;

	public bool hidePlayContextUI => true;

	public bool hideFrontEndContextUI => false;

	public void OnFocusChanged(bool focused)
	{
	}

	public bool OnScreenChangeRequest()
	{
		return m_View.IsActive();
	}

	public ScreenOpenResult Show()
	{
		m_View.Show();
		TaskRunner.Instance.Run(LoadLeagueDataCoroutine());
		return ScreenOpenResult.Yield;
	}

	public bool Hide()
	{
		m_View.Hide();
		return true;
	}

	/// <summary>
	/// The loading screen covers the request. On failure the view keeps its earlier values, but the
	/// loading screen is still hidden.
	/// </summary>
	public IEnumerator LoadLeagueDataCoroutine()
	{
		CubeCatalogRequest serviceQuery = RequestFactory.Create<CubeCatalogRequest>();
		TaskService<UnitVitals> task = new TaskService<UnitVitals>(serviceQuery);
		LoadingIndicator.ShowLoadingScreen(ObfuscatedStrings.GetString(1517039747), false);
		yield return task;
		if (task.succeeded)
		{
			SetUpLeagueData(task.result);
		}
		LoadingIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517039747));
	}

	public void BindLeagueScreen(Mothership.LeagueScreen viewToSet)
	{
		m_View = viewToSet;
	}

	/// <summary>
	/// League comes from GetHealth, stars from GetArmor, and played state from IsAlive. Telemetry
	/// logs the league and star pair only when the player has played before.
	/// </summary>
	private void SetUpLeagueData(UnitVitals leagueInfo)
	{
		m_CurrentLeague = leagueInfo.GetHealth();
		m_CurrentStars = leagueInfo.GetArmor();
		m_PlayedBefore = leagueInfo.IsAlive();
		m_View.SetLeague(m_CurrentLeague);
		m_View.SetStars(m_CurrentStars);
		m_View.SetHasPlayed(m_PlayedBefore);
		if (m_PlayedBefore)
		{
			Telemetry.LogPairCount((int)m_CurrentLeague, (int)m_CurrentStars);
		}
	}

	/// <summary>
	/// Unlike OnScreenChangeRequest, this checks for an unbound view and reports false.
	/// </summary>
	bool IGuiScreenView.IsActive() { return m_View != null && m_View.IsActive(); }
}
