using System;
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;

// The health store of the machines' cubes: a cube's health lives in Block.health/maxHealth; this keeps, per machine, the cubes
// below full health, shares heal amounts out among them (nano weapons, fusion shield, auto regeneration) and heals them (heal shots).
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

    // Whether the machine has a cube to heal.
    public bool HasAmmo(TargetType targetType, int playerId)
    {
        HashSet<Block> damaged;
        return _damagedCubes.TryGetValue(playerId, out damaged) && damaged.Count > 0;
    }

    // Shares amount out among the hit cube first, then the machine's other cubes below full health.
    public void GetAmmo(TargetType targetType, int vehicleId, Block block, int amount, ref Dictionary<Block, int> ammoPerBlock)
    {
        if (block != null)
            amount = Share(block, amount, ammoPerBlock);
        wan(targetType, vehicleId, amount, ref ammoPerBlock);
    }

    public void GetDamagePointSourcesForAgent(int machineId, int amount, ref List<HitTarget> pointSources)
    {
        var healedCubes = new Dictionary<Block, int>();
        wan(TargetType.Player, machineId, amount, ref healedCubes);
        ConsumeProjectiles(machineId, healedCubes, pointSources);
    }

    public void wan(TargetType targetType, int machineId, int amount, ref Dictionary<Block, int> healedCubes)
    {
        HashSet<Block> damaged;
        if (!_damagedCubes.TryGetValue(machineId, out damaged))
            return;
        foreach (Block cube in damaged)
        {
            if (amount <= 0)
                break;
            amount = Share(cube, amount, healedCubes);
        }
    }

    // A cube takes what it misses, a destroyed one only whole; returns what is left of amount.
    static int Share(Block cube, int amount, Dictionary<Block, int> healedCubes)
    {
        int given;
        healedCubes.TryGetValue(cube, out given);
        int missing = cube.maxHealth - cube.health - given;
        if (missing <= 0 || (cube.health <= 0 && given == 0 && amount < missing))
            return amount;
        int heal = Math.Min(amount, missing);
        healedCubes[cube] = given + heal;
        return amount - heal;
    }

    public void ConsumeProjectiles(int machineId, Dictionary<Block, int> healedCubes, List<HitTarget> hitTargets)
    {
        foreach (KeyValuePair<Block, int> healed in healedCubes)
            hitTargets.Add(new HitTarget { targetId = machineId, cell = healed.Key.position, vko = healed.Value });
    }
}
