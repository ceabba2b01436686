/*
 * Gives the local player a reward when a linked pair of machines starts with the local player.
 * After injection it subscribes to the relay's pair-linked event and unsubscribes on framework
 * destruction. For each qualifying pair it first runs an AwardClockCyclesCommand for the second
 * id, then sends a kill bonus request event carrying that same id.
 */
using System;
using Network.Events;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.IoC;

internal sealed class PlayerKillRewardHandler : IWaitForFrameworkDestruction, IInjectionListener
{
    private MachineEventRelay events;

    private TargetingService players;

    private IEventDispatcher eventBus;

    private CommandBuilder contextFactory;

    public PlayerKillRewardHandler()
    {
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // Runs only after injection, because Events must be set before it can be subscribed to.
        this.Events.AddOnPairLinked(new Action<int, int>(this.OnPairLinked));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // Removal uses a new delegate for the same method, which matches the one added in
        // OnDependenciesInjected.
        this.Events.RemoveOnPairLinked(new Action<int, int>(this.OnPairLinked));
    }

    [Inject]
    public MachineEventRelay Events
    {
        private get
        {
            return this.events;
        }
        set
        {
            this.events = value;
        }
    }

    [Inject]
    public TargetingService Players
    {
        private get
        {
            return this.players;
        }
        set
        {
            this.players = value;
        }
    }

    [Inject]
    public IEventDispatcher EventBus
    {
        private get
        {
            return this.eventBus;
        }
        set
        {
            this.eventBus = value;
        }
    }

    [Inject]
    public CommandBuilder ContextFactory
    {
        private get
        {
            return this.contextFactory;
        }
        set
        {
            this.contextFactory = value;
        }
    }

    /// <summary>
    /// The first id must be the local player for anything to happen; the second id is the one
    /// rewarded for.
    /// </summary>
    private void OnPairLinked(int a, int b)
    {
        if (!this.Players.IsMe(TargetType.Player, a))
        {
            return;
        }
        this.AwardKillBonus(b);
    }

    private void AwardKillBonus(int a)
    {
        // The award carries the second id, the local player's id, an amount of 1 and category
        // value 4.
        ClockAwardData from = new ClockAwardData(a, this.Players.GetLocalPlayerId(), 1u, (CategoryKind)4);
        this.ContextFactory.Build<AwardClockCyclesCommand>().Inject(ref from).Execute();
        // The command is built and executed before the event is sent, so the local award happens
        // first.
        this.EventBus.SendEvent(NetworkEvent.KillBonusRequest, new SlotIndexMessage(a));
    }
}
