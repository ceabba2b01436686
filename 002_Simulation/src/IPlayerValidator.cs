using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;

internal interface IPlayerValidator
{
    bool IsValidTarget(TargetType targetType, int targetId);
    bool HasAmmo(TargetType targetType, int vehicleId);
    void GetAmmo(TargetType targetType, int vehicleId, Block block, int amount, ref Dictionary<Block, int> ammoPerBlock);
    void ConsumeProjectiles(int vehicleId, Dictionary<Block, int> ammoPerBlock, List<HitTarget> projectiles);
    void GetDamagePointSourcesForAgent(int machineId, int amount, ref List<HitTarget> pointSources);
    bool wam(int machineId, Block cube, int damage);
    void wan(TargetType targetType, int machineId, int amount, ref Dictionary<Block, int> healedCubes);
    void was(FasterList<Block> restoredCubes, FasterList<Block> healedCubes, TargetType targetType, int machineId);
    void wat(FasterList<Block> destroyedCubes, FasterList<Block> damagedCubes, TargetType targetType, int machineId);
}
