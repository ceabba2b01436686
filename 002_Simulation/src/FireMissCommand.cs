/*
 * Raises NetworkEvent.FireMiss with a weapon shot state. Inject must run before Execute, and
 * because it returns this, a caller can chain the two calls.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class FireMissCommand : ICommand, IInjectableCommand<WeaponShotState>
{
    private WeaponShotState _shotState;

    [Inject]
    public IEventDispatcher EventDispatcher { private get; set; }

    public ICommand Inject(WeaponShotState shotState)
    {
        _shotState = shotState;
        return this;
    }

    public void Execute()
    {
        EventDispatcher.SendEvent(NetworkEvent.FireMiss, _shotState);
    }
}
