using System;
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal sealed class ScreenStateManager : GameSessionState, ShortCutService
{
	private readonly Dictionary<GuiScreens, IGuiScreenView> _screens = new Dictionary<GuiScreens, IGuiScreenView>();
	private readonly Stack<GuiScreens> _history = new Stack<GuiScreens>();
	private readonly Stack<ShortCutMode> _shortCutModes = new Stack<ShortCutMode>();
	private readonly HashSet<GuiScreens> _registeredScreens = new HashSet<GuiScreens>();
	private GuiScreens _currentScreen = GuiScreens.Undefined;
	private ShortCutMode _shortCutMode = ShortCutMode.AllShortCuts;
	private bool _locked;
	private Action _onScreenChanged = delegate { };
	private Action _legalEntityChecks = delegate { };

	[Inject]
	internal WorldSwitchService WorldSwitch { private get; set; }

	public GuiScreens CurrentScreenID
	{
		get { return _currentScreen; }
	}

	public GuiScreens LastScreenID
	{
		get { return _history.Count > 0 ? _history.Peek() : GuiScreens.Undefined; }
	}

	public void RegisterScreens(IGuiScreenView[] screens)
	{
		for (int i = 0; i < screens.Length; i++)
		{
			IGuiScreenView screen = screens[i];
			if (screen != null)
			{
				_screens[screen.GetScreenType()] = screen;
			}
		}
	}

	public void RegisterScreen(GuiScreens screen)
	{
		_registeredScreens.Add(screen);
	}

	public void UnregisterScreen(GuiScreens screen)
	{
		if (!_registeredScreens.Remove(screen))
		{
			return;
		}
		if (_currentScreen == screen)
		{
			SwitchTo(GuiScreens.Undefined);
			return;
		}
		IGuiScreenView view = GetScreen(screen);
		if (view != null && view.IsActive())
		{
			view.Hide();
		}
	}

	public GuiScreens GetCurrentScreen()
	{
		return _currentScreen;
	}

	public IGuiScreenView GetScreen(GuiScreens screen)
	{
		IGuiScreenView view;
		_screens.TryGetValue(screen, out view);
		return view;
	}

	public void ShowScreen(GuiScreens screen)
	{
		if (_locked || screen == _currentScreen)
		{
			return;
		}
		if (_currentScreen != GuiScreens.Undefined)
		{
			_history.Push(_currentScreen);
		}
		SwitchTo(screen);
	}

	public void OpenScreen(GuiScreens screen)
	{
		if (screen == GuiScreens.Undefined)
		{
			if (!_locked)
			{
				_history.Clear();
				SwitchTo(GuiScreens.Undefined);
			}
			return;
		}
		ShowScreen(screen);
	}

	public void ShowImmediately(GuiScreens screen)
	{
		if (screen == _currentScreen)
		{
			return;
		}
		if (_currentScreen != GuiScreens.Undefined)
		{
			_history.Push(_currentScreen);
		}
		SwitchTo(screen);
	}

	public void SwitchGuiScreen(GuiScreens screen)
	{
		if (screen == _currentScreen)
		{
			CloseCurrentScreen(true);
		}
		else
		{
			ShowScreen(screen);
		}
	}

	public void CloseCurrentScreen(bool showPrevious)
	{
		if (_locked)
		{
			return;
		}
		GuiScreens previous = GuiScreens.Undefined;
		if (showPrevious)
		{
			while (_history.Count > 0 && (previous == GuiScreens.Undefined || previous == _currentScreen))
			{
				previous = _history.Pop();
			}
		}
		else
		{
			_history.Clear();
		}
		SwitchTo(previous);
	}

	public void HandleEscape()
	{
		IGuiScreenView view = GetScreen(_currentScreen);
		if (view != null && view.HandleBackButton())
		{
			return;
		}
		if (_history.Count > 0)
		{
			CloseCurrentScreen(true);
		}
		else if (_currentScreen != GuiScreens.PauseMenu)
		{
			ShowScreen(GuiScreens.PauseMenu);
		}
		else
		{
			CloseCurrentScreen(false);
		}
	}

	public void SetLocked(bool locked)
	{
		_locked = locked;
		_legalEntityChecks();
	}

	public bool IsEnabled()
	{
		return !_locked;
	}

	public void AddLegalEntityRequirementCheck(Action onChecked)
	{
		_legalEntityChecks = (Action)Delegate.Combine(_legalEntityChecks, onChecked);
	}

	public void AddScreenChangedListener(Action listener)
	{
		_onScreenChanged = (Action)Delegate.Combine(_onScreenChanged, listener);
	}

	public void RemoveScreenChangedListener(Action listener)
	{
		_onScreenChanged = (Action)Delegate.Remove(_onScreenChanged, listener);
	}

	public ShortCutMode GetShortCutMode()
	{
		return _shortCutMode;
	}

	public void SetShortCutMode(ShortCutMode shortCutMode)
	{
		_shortCutMode = shortCutMode;
	}

	public void PushShortCutMode(ShortCutMode shortCutMode)
	{
		_shortCutModes.Push(_shortCutMode);
		_shortCutMode = shortCutMode;
	}

	public void PopShortCutMode()
	{
		if (_shortCutModes.Count > 0)
		{
			_shortCutMode = _shortCutModes.Pop();
		}
	}

	public void CancelRotationTouch()
	{
		Input.ResetInputAxes();
	}

	public bool InCursorMode()
	{
		return _currentScreen != GuiScreens.Undefined;
	}

	public bool IsInGarage()
	{
		return WorldSwitch != null && WorldSwitch.GetWorldSwitchMode() == WorldSwitchMode.GarageMode;
	}

	public bool IsInBuildMode()
	{
		return WorldSwitch != null && WorldSwitch.GetWorldSwitchMode() == WorldSwitchMode.BuildMode;
	}

	public bool IsFullScreenOpen()
	{
		IGuiScreenView view = GetScreen(_currentScreen);
		return view != null && view.IsFullScreen();
	}

	public bool IsOverlayOpen()
	{
		IGuiScreenView view = GetScreen(_currentScreen);
		return view != null && !view.IsFullScreen();
	}

	private void SwitchTo(GuiScreens screen)
	{
		IGuiScreenView current = GetScreen(_currentScreen);
		if (current != null && current.IsActive())
		{
			current.Hide();
		}
		_currentScreen = GuiScreens.Undefined;
		IGuiScreenView next = GetScreen(screen);
		if (next != null)
		{
			ScreenOpenResult result = next.Show();
			if (result != ScreenOpenResult.Fail && result != ScreenOpenResult.Hide)
			{
				_currentScreen = screen;
				_shortCutMode = next.GetShortCutMode();
			}
		}
		_onScreenChanged();
	}
}
