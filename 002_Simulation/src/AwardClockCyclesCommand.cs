/*
 * Forwards a clock-cycle award to the network when the calculator grants a positive bonus. Inject
 * or SetAwardData must store player, target, amount and category before Execute runs. Execute asks
 * OverclockerService for the bonus, and only on success with a bonus above zero fills the shared
 * award and sends the AwardClockCyclesRequest event.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal class AwardClockCyclesCommand : ICommand, IInjectableCommandWithStruct<ClockAwardData>
{
    /// <summary>
    /// One award object is created once and refilled by each Execute, so every send passes this
    /// same instance.
    /// </summary>
    readonly ClockAward _award;

    int _playerId;
    int _targetId;
    CategoryKind _category;
    uint _amount;

    public AwardClockCyclesCommand()
    {
        _award = new ClockAward(-1, 0f);
    }

    [Inject] public IEventDispatcher Dispatcher { private get; set; }

    [Inject] public OverclockerService ClockCalculator { private get; set; }

    public virtual void Execute()
    {
        float bonus;

        // Nothing is sent if the calculator fails or returns a bonus of zero or less.
        if (ClockCalculator.TryComputeBonus(_playerId, _targetId, _category, _amount, out bonus) && bonus > 0f)
        {
            _award.Set(_playerId, bonus, _category);
            Dispatcher.SendEvent(NetworkEvent.AwardClockCyclesRequest, _award);
        }
    }

    public ICommand Inject(ref ClockAwardData data)
    {
        _playerId = data.playerId;
        _targetId = data.targetId;
        _amount = data.amount;
        _category = data.category;

        return this;
    }

    public void SetAwardData(int playerId, int targetId, uint amount, CategoryKind category)
    {
        _playerId = playerId;
        _targetId = targetId;
        _amount = amount;
        _category = category;
    }
}
