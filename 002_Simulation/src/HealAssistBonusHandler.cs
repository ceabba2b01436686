using System.Collections.Generic;

using Svelto.ECS;
using Svelto.Context;
using Svelto.Command;
using Svelto.IoC;
using Svelto.DataStructures;
using Simulation.Hardware.Weapons;

internal sealed class HealAssistBonusHandler : IWaitForFrameworkDestruction, IInjectionListener
{
    [Svelto.IoC.Inject]
    internal TargetingService TeamState
    {
        get;
        private set;
    }

    [Inject]
    internal IEventDispatcher NetworkSender
    {
        private get;
        set;
    }

    [Inject]
    internal TargetHealthTracker MessageBus
    {
        private get;
        set;
    }

    [Inject]
    public CommandBuilder CommandBuilder
    {
        private get;
        set;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        MessageBus.AddMaxHealthListener(onAddBinding);
        MessageBus.AddHealthChangedListener(onAdd);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        MessageBus.RemoveMaxHealthListener(onAddBinding);
        MessageBus.RemoveHealthChangedListener(onAdd);
    }

    public void ResetTrackers()
    {
        foreach (KeyValuePair<int, HealerData> item in list)
        {
            item.Value.ResetData();
        }
    }

    private void onAddBinding(int unitId, int teamId)
    {
        if (TeamState.IsMe(TargetType.Player, unitId) == false)
        {
            if (list.ContainsKey(unitId) == false)
            {
                list[unitId] = new HealerData();
            }
        }
    }

    private void onAdd(int healTargetId, int healerId, int amount, TargetType healCategory)
    {
        if (amount > 0 && healTargetId != healerId && TeamState.IsMe(TargetType.Player, healerId) == true && healCategory == TargetType.Player)
        {
            if (1 <= MessageBus.GetHealthRatio(TargetType.Player, healerId) && list[healTargetId].assistBonusGiven == false)
            {
                list[healTargetId].assistBonusGiven = true;
                ClockAwardData _param = new ClockAwardData(healTargetId, TeamState.GetLocalPlayerId(), 1u, CategoryKind.HealAssist);
                CommandBuilder.Build<AwardClockCyclesCommand>().Inject(ref _param).Execute();

                NetworkSender.SendEvent(Network.Events.NetworkEvent.HeallingAssistBonusRequest, new SmallIntPacket(healTargetId));
            }
        }
    }

    private Dictionary<int, HealerData> list = new Dictionary<int, HealerData>();
}
