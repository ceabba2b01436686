using Svelto.Ticker;
using UnityEngine;

internal sealed class ScreenTicker : IGuiScreenView, ITickable, LoadingDisplay
{
	private GameObject _loadingScreen;

	private bool _active;

	private float _secondsShown;

	public void egi(GameObject loadingScreen)
	{
		_loadingScreen = loadingScreen;
		_loadingScreen.SetActive(_active);
	}

	public GuiScreens GetScreenType()
	{
		return GuiScreens.WorldSwitchLoading;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.NoKeyboardInputAllowed;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Overlay;
	}

	public bool IsFullScreen()
	{
		return true;
	}

	public ScreenOpenResult Show()
	{
		_active = true;
		_secondsShown = 0f;
		if (_loadingScreen != null)
			_loadingScreen.SetActive(true);
		return ScreenOpenResult.Success;
	}

	public bool Hide()
	{
		_active = false;
		if (_loadingScreen != null)
			_loadingScreen.SetActive(false);
		return true;
	}

	public bool IsActive()
	{
		return _active;
	}

	public void Tick(float deltaSec)
	{
		if (_active)
			_secondsShown += deltaSec;
	}
}
