/*
 * A command that handles a ShotMessage aimed at a team base. Inject sets the message and Execute
 * then acts on it. Execute applies the release, records the hits and fires the weapon effect, each
 * time with TargetType.TeamBase. Shots from a shooter with no player link are ignored.
 */
using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class WeaponTargetCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
    private ShotMessage message;

    private CubeCountService targetDispatcher;

    private WeaponFireHandler effectSpawner;

    private TimedEffectTicker applier;

    private TargetLinkIndex targetChecker;

    public WeaponTargetCommand()
    {
    }

    [Inject]
    public CubeCountService TargetDispatcher
    {
        private get
        {
            return targetDispatcher;
        }

        set
        {
            targetDispatcher = value;
        }
    }

    [Inject]
    public WeaponFireHandler EffectSpawner
    {
        private get
        {
            return effectSpawner;
        }

        set
        {
            effectSpawner = value;
        }
    }

    [Inject]
    public TimedEffectTicker Applier
    {
        private get
        {
            return applier;
        }

        set
        {
            applier = value;
        }
    }

    [Inject]
    public TargetLinkIndex TargetChecker
    {
        private get
        {
            return targetChecker;
        }

        set
        {
            targetChecker = value;
        }
    }

    /// <summary>
    /// Any dependency that is not a ShotMessage leaves message null, so Execute must follow an
    /// Inject that succeeded.
    /// </summary>
    public ICommand Inject(object dependency)
    {
        message = dependency as ShotMessage;
        return this;
    }

    public void Execute()
    {
        if (!TargetChecker.HasLink(TargetType.Player, message.shooterId))
        {
            return;
        }

        // All three calls use the same shooter id and hit list. FireWeapon uses only the first
        // hit, so hitList needs at least one entry.
        Applier.ReleaseStart(message, TargetType.TeamBase);
        TargetDispatcher.RegisterHits(message.hitList, message.shooterId, message.GetTimestamp(), TargetType.TeamBase);
        EffectSpawner.FireWeapon(TargetType.TeamBase, message.hitList[0], false, message.weaponItem, message.shooterId, message.origin, message.direction, 0);
    }
}
