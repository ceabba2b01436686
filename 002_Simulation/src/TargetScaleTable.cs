using System.Collections.Generic;
using Simulation.Hardware.Weapons;

internal static class TargetScaleTable
{
    private const float CubeSize = 0.2f;

    public static readonly Dictionary<TargetType, TargetScale> TargetScales = new Dictionary<TargetType, TargetScale>
    {
        { TargetType.Player, new TargetScale(CubeSize) },
        { TargetType.Environment, new TargetScale(CubeSize) },
        { TargetType.TeamBase, new TargetScale(CubeSize) },
        { TargetType.FusionShield, new TargetScale(CubeSize) },
        { TargetType.FusionTower, new TargetScale(CubeSize) }
    };
}
