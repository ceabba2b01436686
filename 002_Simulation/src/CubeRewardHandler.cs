/*
 * Turns shot results from the machine event relay into award commands, and adds currency scores
 * with a premium bonus. Once every injected property is set, OnDependenciesInjected builds one
 * AwardClockCyclesCommand and subscribes OnShotFired. OnFrameworkDestroyed drops the command and
 * unsubscribes. Each handled shot reuses that single command, setting its data before every
 * Execute.
 */
using Svelto.Command;
using Svelto.Context;
using Svelto.IoC;

internal sealed class CubeRewardHandler : IWaitForFrameworkDestruction, IInjectionListener
{
    [Inject]
    public MachineEventRelay EventBus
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
    public IEventDispatcher GameState
    {
        private get
        {
            return this.gameState;
        }
        set
        {
            this.gameState = value;
        }
    }

    [Inject]
    internal ConfigProvider CubeValueTable
    {
        private get
        {
            return this.cubeValueTable;
        }
        set
        {
            this.cubeValueTable = value;
        }
    }

    [Inject]
    public CommandBuilder CommandFactory
    {
        private get
        {
            return this.commandFactory;
        }
        set
        {
            this.commandFactory = value;
        }
    }

    [Inject]
    public IDamageReceiver CurrencyService
    {
        private get
        {
            return this.currencyService;
        }
        set
        {
            this.currencyService = value;
        }
    }

    [Inject]
    public PremiumTimeManager BonusProvider
    {
        private get
        {
            return this.bonusProvider;
        }
        set
        {
            this.bonusProvider = value;
        }
    }

    public void AwardCurrency(uint cpuReward)
    {
        if (this.BonusProvider.IsPremium())
        {
            // The premium bonus is a percentage: a GetValueA of 25 gives a factor of 1.25, so 200
            // becomes 250. Math.Round on a double rounds halves to even, so 3 with a bonus of 50
            // gives 4.5, which rounds to 4.
            float num = 1f + (float)this.BonusProvider.GetValueA() * 0.01f;
            cpuReward = (uint)global::System.Math.Round((double)((float)cpuReward * num));
        }
        this.CurrencyService.AddScore(cpuReward);
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        // The command is built before subscribing because OnShotFired uses it as soon as a shot
        // arrives.
        this.awardCommand = this.BuildAwardCommand();
        this.EventBus.AddOnShotFired(new global::System.Action<WeaponTargetState>(this.OnShotFired));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        this.awardCommand = null;
        this.EventBus.RemoveOnShotFired(new global::System.Action<WeaponTargetState>(this.OnShotFired));
    }

    private void OnShotFired(WeaponTargetState state)
    {
        // Only blocked shots earn anything. The damage award is the sum of the CPU ratings of the
        // cube types in primaryHits, and it is 0 when that list is empty. A locked shot also
        // executes a second award of 1 in the Kill category, using the same indices.
        if (state.isBlocked)
        {
            uint num = 0u;
            for (int i = 0; i < state.primaryHits.Count; i++)
            {
                num += this.CubeValueTable.GetCpuRating(state.primaryHits[i].GetPersistentCubeData().cubeType);
            }
            this.awardCommand.SetAwardData(state.primaryIndex, state.secondaryIndex, num, CategoryKind.Damage);
            this.awardCommand.Execute();
            if (state.isLocked)
            {
                this.awardCommand.SetAwardData(state.primaryIndex, state.secondaryIndex, 1u, CategoryKind.Kill);
                this.awardCommand.Execute();
            }
        }
    }

    private AwardClockCyclesCommand BuildAwardCommand()
    {
        return this.CommandFactory.Build<AwardClockCyclesCommand>();
    }

    private AwardClockCyclesCommand awardCommand;

    private MachineEventRelay eventBus;

    private IEventDispatcher gameState;

    private ConfigProvider cubeValueTable;

    private CommandBuilder commandFactory;

    private IDamageReceiver currencyService;

    private PremiumTimeManager bonusProvider;
}
