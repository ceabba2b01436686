using Svelto.Command;
using Svelto.IoC;

internal sealed class BrawlJoinCommand : ICommand
{
	private GameModeType _gameMode;

	[Inject]
	internal GameModeSelector ModeSelector { private get; set; }

	[Inject]
	internal ShortCutService Screens { private get; set; }

	public void SetGameMode(GameModeType gameMode)
	{
		_gameMode = gameMode;
	}

	public void Execute()
	{
		ModeSelector.SetGameMode(_gameMode);
		Screens.OpenScreen(GuiScreens.BattleCountdown);
	}
}
