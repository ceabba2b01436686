using Svelto.IoC;
using Svelto.Ticker;

internal sealed class BattleQueueTicker : ITickable
{
    float _secondsInQueue;

    [Inject]
    internal MatchmakingController Matchmaking { private get; set; }

    public void Tick(float deltaSec)
    {
        if (Matchmaking.IsRunning())
            _secondsInQueue += deltaSec;
        else
            _secondsInQueue = 0f;
    }
}
