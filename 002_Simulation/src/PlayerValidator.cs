using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;

// The health store of the machines' cubes: a cube's health lives in Block.health/maxHealth; this keeps, per machine, the cubes
// below full health. Only the heal shot's members (ShotProcessor: wam, wat, was) and IsValidTarget do work yet; the others
// (ammo, heal sources, wau) are not written and throw.
internal sealed class PlayerValidator : IPlayerValidator
{
    readonly Dictionary<int, HashSet<Block>> _damagedCubes = new Dictionary<int, HashSet<Block>>();

    [Inject]
    internal TargetLinkIndex TargetIndex { private get; set; }

    public bool IsValidTarget(TargetType targetType, int targetId)
    {
        return TargetIndex.HasLink(targetType, targetId);
    }

    // Heals the cube by up to amount and keeps what was healed in lnx; a destroyed cube comes back only whole.
    public bool wam(int machineId, Block cube, int damage)
    {
        int missing = cube.maxHealth - cube.health;
        if (missing <= 0 || (cube.health <= 0 && damage < cube.maxHealth))
            return false;
        cube.lnx = Math.Min(damage, missing);
        cube.health += cube.lnx;
        return true;
    }

    public void was(FasterList<Block> restoredCubes, FasterList<Block> healedCubes, TargetType targetType, int machineId)
    {
        Track(restoredCubes, machineId);
        Track(healedCubes, machineId);
    }

    public void wat(FasterList<Block> destroyedCubes, FasterList<Block> damagedCubes, TargetType targetType, int machineId)
    {
        Track(destroyedCubes, machineId);
        Track(damagedCubes, machineId);
    }

    void Track(FasterList<Block> cubes, int machineId)
    {
        if (cubes == null)
            return;
        HashSet<Block> damaged;
        if (!_damagedCubes.TryGetValue(machineId, out damaged))
            _damagedCubes[machineId] = damaged = new HashSet<Block>();
        for (int i = 0; i < cubes.Count; i++)
        {
            if (cubes[i].health < cubes[i].maxHealth)
                damaged.Add(cubes[i]);
            else
                damaged.Remove(cubes[i]);
        }
    }

    public bool wau(TargetType targetType, int playerId) { throw new NotSupportedException(); }
    public bool HasAmmo(TargetType targetType, int vehicleId) { throw new NotSupportedException(); }
    public void GetAmmo(TargetType targetType, int vehicleId, Block block, int amount, ref Dictionary<Block, int> ammoPerBlock) { throw new NotSupportedException(); }
    public void ConsumeProjectiles(int vehicleId, Dictionary<Block, int> ammoPerBlock, List<HitTarget> projectiles) { throw new NotSupportedException(); }
    public void GetDamagePointSourcesForAgent(int machineId, int amount, ref List<HitTarget> pointSources) { throw new NotSupportedException(); }
    public void wan(TargetType targetType, int machineId, int amount, ref Dictionary<Block, int> healedCubes) { throw new NotSupportedException(); }
    public void waq(int machineId, Dictionary<Block, int> healedCubes, List<HitTarget> hitTargets) { throw new NotSupportedException(); }
}
