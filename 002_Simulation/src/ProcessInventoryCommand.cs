/*
 * Command that receives a WeaponStatsPacket through Inject. On Execute it forwards the checksum to
 * the cooldown notifier when the checksum is not negative, then passes the primary values,
 * secondary values and checksum to PitLeaderboardPresenter.UpdateStats. Inject must run before
 * Execute; an object of another type leaves _message null.
 */
using Svelto.Command;
using Svelto.IoC;

sealed class ProcessInventoryCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private WeaponStatsPacket _message;
    private PitLeaderboardPresenter _inventory;
    private IntNotifier _cooldowns;

    public ProcessInventoryCommand()
    {
    }

    [Inject]
    internal PitLeaderboardPresenter Inventory
    {
        get { return _inventory; }
        set { _inventory = value; }
    }

    [Inject]
    internal IntNotifier Cooldowns { private get { return _cooldowns; } set { _cooldowns = value; } }

    public ICommand Inject(object injectionObject)
    {
        _message = injectionObject as WeaponStatsPacket;

        return this;
    }

    public void Execute()
    {
        if (_message.GetChecksum() >= 0)
        {
            Cooldowns.Notify(_message.GetChecksum());
        }

        Inventory.UpdateStats(_message.GetPrimaryValues(), _message.GetSecondaryValues(), _message.GetChecksum());
    }
}
