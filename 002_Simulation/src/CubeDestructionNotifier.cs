using System;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;

internal sealed class CubeDestructionNotifier
{
    event Action<int, int, FasterList<Block>, TargetType> _onCubesDestroyed = delegate { };
    event Action<int, int, FasterList<Block>, TargetType> _onCubesDamaged = delegate { };

    public void ajfs(Action<int, int, FasterList<Block>, TargetType> listener)
    {
        _onCubesDestroyed += listener;
    }

    public void ajft(Action<int, int, FasterList<Block>, TargetType> listener)
    {
        _onCubesDestroyed -= listener;
    }

    public void ajfu(Action<int, int, FasterList<Block>, TargetType> listener)
    {
        _onCubesDamaged += listener;
    }

    public void ajfv(Action<int, int, FasterList<Block>, TargetType> listener)
    {
        _onCubesDamaged -= listener;
    }

    public void ajfy(int shooterId, int playerId, FasterList<Block> destroyedCubes, FasterList<Block> damagedCubes, TargetType targetType)
    {
        if (destroyedCubes.Count > 0)
            _onCubesDestroyed(shooterId, playerId, destroyedCubes, targetType);
        if (damagedCubes.Count > 0)
            _onCubesDamaged(shooterId, playerId, damagedCubes, targetType);
    }
}
