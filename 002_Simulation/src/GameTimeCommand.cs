using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class GameTimeCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] public LoadingScreenController GameClock { private get; set; }
	[Inject] public ReadyGate GameStarted { private get; set; }

	public ICommand Inject(object parameter)
	{
		_gameTime = parameter as SessionSaveData;
		return this;
	}

	public void Execute()
	{
		GameClock.Apply(_gameTime.payload);
		GameClock.Refresh();
		GameStarted.MarkReady();
	}

	SessionSaveData _gameTime;
}
