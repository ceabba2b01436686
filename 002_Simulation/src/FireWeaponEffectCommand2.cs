/*
 * Command that forwards a transform packet to the network event dispatcher as a fire-weapon-effect
 * event; callers pass the packet through Inject and then call Execute.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

internal sealed class FireWeaponEffectCommand2 : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    public FireWeaponEffectCommand2()
    {
    }

    [Inject]
    public IEventDispatcher NetworkEventDispatcher
    {
        private get
        {
            return eventDispatcher;
        }

        set
        {
            eventDispatcher = value;
        }
    }

    [Inject]
    public TargetHandlerRegistry NetworkLog
    {
        private get
        {
            return networkLog;
        }

        set
        {
            networkLog = value;
        }
    }

    public ICommand Inject(object a)
    {
        // The as-cast leaves packet null for any other argument type; returning this lets the
        // caller chain Inject(...).Execute().
        packet = a as TransformPacket;
        return this;
    }

    public void Execute()
    {
        NetworkEventDispatcher.SendEvent(NetworkEvent.FireWeaponEffect, packet);
    }

    private TransformPacket packet;

    private IEventDispatcher eventDispatcher;

    private TargetHandlerRegistry networkLog;
}
