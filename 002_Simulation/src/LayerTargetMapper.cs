using Simulation.Hardware.Weapons;

internal static class LayerTargetMapper
{
    public static TargetType GetTargetType(int layer)
    {
        if (layer == LayerMasks.ShieldLayerIndex)
            return TargetType.FusionShield;
        if (layer == LayerMasks.TurretLayerIndex)
            return TargetType.FusionTower;
        if (layer == LayerMasks.SensorLayerIndex)
            return TargetType.TeamBase;
        if (layer == LayerMasks.PlayerLayerIndex || layer == LayerMasks.ChassisLayerIndex || layer == LayerMasks.VehicleLayerIndex
            || layer == LayerMasks.BlockLayerIndex || layer == LayerMasks.ArmorLayerIndex || layer == LayerMasks.ConnectorLayerIndex
            || layer == LayerMasks.WheelLayerIndex || layer == LayerMasks.RotorLayerIndex || layer == LayerMasks.HingeLayerIndex)
            return TargetType.Player;
        return TargetType.Environment;
    }

    public static bool IsPlayer(TargetType targetType)
    {
        return targetType == TargetType.Player;
    }

    public static bool IsDamageable(TargetType targetType)
    {
        return targetType == TargetType.Player || targetType == TargetType.TeamBase || targetType == TargetType.FusionTower;
    }

    public static bool IsTargetable(TargetType targetType)
    {
        return targetType != TargetType.Environment;
    }

    public static bool IsTargetedExceptHomeBase(TargetType targetType)
    {
        return IsTargetable(targetType) && targetType != TargetType.TeamBase;
    }
}
