using Network.Events;
using Svelto.Command;
using Svelto.IoC;

sealed class cya : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject]
    public OverclockerService Service { private get; set; }

    [Inject]
    public NetworkEventDispatcher Dispatcher { private get; set; }

    public ICommand Inject(object obj)
    {
        m_award = obj as ClockAward;

        return this;
    }

    public void Execute()
    {
        int playerId = m_award.GetPlayerId();
        float progress = Service.GetProgress(playerId) + m_award.GetBonus();

        Dispatcher.SendPayload(NetworkEvent.AwardedClockCyclesConfirmed, new CountAndValueData(playerId, progress));
    }

    ClockAward m_award;
}
