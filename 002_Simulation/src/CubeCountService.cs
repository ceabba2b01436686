using System.Collections.Generic;
using Simulation.Hardware.Weapons;

internal sealed class CubeCountService
{
    readonly Dictionary<int, int> _placedCubesByGridSpot = new Dictionary<int, int>();
    readonly Dictionary<TargetType, Dictionary<int, HashSet<Byte3>>> _hitCellsByTarget = new Dictionary<TargetType, Dictionary<int, HashSet<Byte3>>>();

    public void CheckIfEnoughCubesArePlaced(int gridSpot, int placedCubeCount)
    {
        int placed;
        if (!_placedCubesByGridSpot.TryGetValue(gridSpot, out placed) || placedCubeCount > placed)
            _placedCubesByGridSpot[gridSpot] = placedCubeCount;
    }

    public bool RegisterHits(List<HitTarget> hits, int shooterId, float timestamp, TargetType targetType)
    {
        Dictionary<int, HashSet<Byte3>> hitCellsByMachine;
        if (!_hitCellsByTarget.TryGetValue(targetType, out hitCellsByMachine))
        {
            hitCellsByMachine = new Dictionary<int, HashSet<Byte3>>();
            _hitCellsByTarget[targetType] = hitCellsByMachine;
        }

        bool hasHit = false;
        for (int i = 0; i < hits.Count; i++)
        {
            HitTarget hit = hits[i];
            HashSet<Byte3> hitCells;
            if (!hitCellsByMachine.TryGetValue(hit.vkm, out hitCells))
            {
                hitCells = new HashSet<Byte3>();
                hitCellsByMachine[hit.vkm] = hitCells;
            }

            if (hitCells.Add(hit.vkn))
                hasHit = true;
        }

        return hasHit;
    }
}
