/*
 * Two-level registry that maps a target type and ID to a shot handler (PhysicsProxyBuilder) and,
 * separately, to a hit handler (ProximityTrigger). Each inner dictionary is created on the first
 * registration for its target type and kept afterwards. Both outer maps compare keys with
 * TargetTypeComparer.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;

sealed class TargetHandlerRegistry2
{
    Dictionary<TargetType, Dictionary<int, PhysicsProxyBuilder>> _shotHandlers =
        new Dictionary<TargetType, Dictionary<int, PhysicsProxyBuilder>>(default(TargetTypeComparer));
    Dictionary<TargetType, Dictionary<int, ProximityTrigger>> _hitHandlers =
        new Dictionary<TargetType, Dictionary<int, ProximityTrigger>>(default(TargetTypeComparer));

    public void RegisterShotHandler(TargetType targetType, int id, PhysicsProxyBuilder handler)
    {
        if (_shotHandlers.ContainsKey(targetType) == false)
        {
            _shotHandlers[targetType] = new Dictionary<int, PhysicsProxyBuilder>();
        }

        // Add throws on a duplicate ID within the same target type.
        _shotHandlers[targetType].Add(id, handler);
    }

    public void UnregisterShotHandler(TargetType targetType, int id)
    {
        // Throws KeyNotFoundException for a target type never registered. An unknown ID within a
        // known type is ignored.
        _shotHandlers[targetType].Remove(id);
    }

    public PhysicsProxyBuilder GetShotHandler(TargetType targetType, int id)
    {
        // Throws if either the target type or the ID is not registered.
        return _shotHandlers[targetType][id];
    }

    public void RegisterHitHandler(TargetType targetType, int id, ProximityTrigger handler)
    {
        if (_hitHandlers.ContainsKey(targetType) == false)
        {
            _hitHandlers[targetType] = new Dictionary<int, ProximityTrigger>();
        }

        // Add throws on a duplicate ID within the same target type.
        _hitHandlers[targetType].Add(id, handler);
    }

    public void UnregisterHitHandler(TargetType targetType, int id)
    {
        // Throws KeyNotFoundException for a target type never registered. An unknown ID within a
        // known type is ignored.
        _hitHandlers[targetType].Remove(id);
    }

    public ProximityTrigger GetHitHandler(TargetType targetType, int id)
    {
        // Throws if either the target type or the ID is not registered.
        return _hitHandlers[targetType][id];
    }
}
