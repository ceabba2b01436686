using System.Collections.Generic;
using Simulation.Hardware.Weapons;

internal sealed class ActiveTargetChecker
{
    readonly Dictionary<TargetType, List<int>> _active = new Dictionary<TargetType, List<int>>();

    List<int> Targets(TargetType targetType)
    {
        List<int> targets;
        if (!_active.TryGetValue(targetType, out targets))
        {
            targets = new List<int>();
            _active[targetType] = targets;
        }
        return targets;
    }

    public void Add(TargetType targetType, int id)
    {
        List<int> targets = Targets(targetType);
        if (!targets.Contains(id))
            targets.Add(id);
    }

    public void RemoveHitPoints(TargetType targetType, int id)
    {
        Targets(targetType).Remove(id);
    }

    public bool IsActive(TargetType targetType, int id)
    {
        return Targets(targetType).Contains(id);
    }

    public IList<int> GetLivePlayerIds(TargetType targetType)
    {
        return Targets(targetType).AsReadOnly();
    }
}
