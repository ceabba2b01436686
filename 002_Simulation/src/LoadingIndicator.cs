using System.Collections.Generic;
using Svelto.IoC;

internal sealed class LoadingIndicator
{
	private readonly HashSet<string> _activeKeys = new HashSet<string>();

	private ShortCutMode _modeBeforeLoading;

	[Inject]
	internal ShortCutService ShortCuts { private get; set; }

	public void ShowLoadingScreen(string key, bool keepShortCuts)
	{
		bool wasLoading = _activeKeys.Count > 0;
		_activeKeys.Add(key);
		if (!wasLoading && !keepShortCuts && ShortCuts != null)
		{
			_modeBeforeLoading = ShortCuts.GetShortCutMode();
			ShortCuts.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		}
	}

	public void HideLoadingScreen(string key)
	{
		if (_activeKeys.Remove(key) && _activeKeys.Count == 0 && ShortCuts != null && ShortCuts.GetShortCutMode() == ShortCutMode.NoKeyboardInputAllowed)
		{
			ShortCuts.SetShortCutMode(_modeBeforeLoading);
		}
	}

}
