using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using Simulation.Hardware.Weapons;

internal sealed class DamageInfoManager : IInjectionListener, IWaitForFrameworkDestruction
{
    readonly List<CubeRadarReceiver> _receivers = new List<CubeRadarReceiver>();
    readonly List<CubeEnemyRadar>    _targets   = new List<CubeEnemyRadar>();

    [Inject] internal EnemyRadarNotifier RadarEvents      { private get; set; }
    [Inject] internal TargetLinkIndex    TargetIdResolver { private get; set; }
    [Inject] internal TargetingService   TeamService      { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        RadarEvents.SubscribeAdded(new Action<int, CubeEnemyRadar>(OnRadarAdded));
        RadarEvents.SubscribeChanged(new Action<int, bool, CubeEnemyRadar>(OnRadarChanged));
    }

    public void OnFrameworkDestroyed()
    {
        RadarEvents.UnsubscribeAdded(new Action<int, CubeEnemyRadar>(OnRadarAdded));
        RadarEvents.UnsubscribeChanged(new Action<int, bool, CubeEnemyRadar>(OnRadarChanged));
        _receivers.Clear();
        _targets.Clear();
    }

    public void AddReceiver(CubeRadarReceiver receiver)
    {
        if (!_receivers.Contains(receiver))
            _receivers.Add(receiver);
    }

    public void RemoveReceiver(CubeRadarReceiver receiver)
    {
        _receivers.Remove(receiver);
    }

    public List<CubeEnemyRadar> GetTargetReceivedPositions()
    {
        return _targets;
    }

    void OnRadarAdded(int ownerId, CubeEnemyRadar radar)
    {
        int playerId = TargetIdResolver.GetValue(TargetType.Player, ownerId);
        if (!TeamService.IsAlly(TargetType.Player, playerId) && !_targets.Contains(radar))
            _targets.Add(radar);
    }

    void OnRadarChanged(int ownerId, bool isOnMyTeam, CubeEnemyRadar radar)
    {
        _targets.Remove(radar);
    }
}
