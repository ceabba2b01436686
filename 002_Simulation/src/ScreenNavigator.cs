using System.Collections.Generic;
using Svelto.IoC;

internal class ScreenNavigator
{
	[Inject]
	internal ShortCutService shortCutService { private get; set; }

	public void ShowScreen(GuiScreens screen)
	{
		GuiScreens current = shortCutService.GetCurrentScreen();
		if (current != screen)
		{
			_history.Push(current);
		}
		shortCutService.OpenScreen(screen);
	}

	public GuiScreens CurrentScreen()
	{
		return shortCutService.GetCurrentScreen();
	}

	public void CloseEndCurrentScreen()
	{
		GuiScreens current = shortCutService.GetCurrentScreen();
		GuiScreens previous = GuiScreens.Undefined;
		while (_history.Count > 0 && previous == GuiScreens.Undefined)
		{
			GuiScreens candidate = _history.Pop();
			if (candidate != current)
			{
				previous = candidate;
			}
		}
		shortCutService.OpenScreen(previous);
	}

	public void PopTo(GuiScreens screen)
	{
		while (_history.Count > 0 && _history.Peek() != screen)
		{
			_history.Pop();
		}
		if (_history.Count > 0)
		{
			_history.Pop();
		}
		shortCutService.OpenScreen(screen);
	}

	public void SetInputLocked(bool locked)
	{
		shortCutService.SetLocked(locked);
	}

	public void SetShortCutMode(ShortCutMode shortCutMode)
	{
		shortCutService.SetShortCutMode(shortCutMode);
	}

	private static readonly Stack<GuiScreens> _history = new Stack<GuiScreens>();
}
