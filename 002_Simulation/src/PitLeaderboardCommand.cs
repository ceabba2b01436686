using Svelto.Command;
using Svelto.IoC;

sealed class PitLeaderboardCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private ItemSlotMessage _message;
    private PitLeaderboardPresenter _leaderboard;

    [Inject]
    internal PitLeaderboardPresenter Leaderboard
    {
        private get { return _leaderboard; }
        set { _leaderboard = value; }
    }

    public ICommand Inject(object injectionObject)
    {
        _message = injectionObject as ItemSlotMessage;

        return this;
    }

    public void Execute()
    {
        Leaderboard.OnPlayerScoreChanged(_message.GetSlot(), _message.GetItemId(), _message.GetStackId(), _message.GetQuantity(), _message.GetDurability());
    }
}
