using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class ShieldEnergyService
{
    private readonly Dictionary<int, uint> _absorbedByPlayer = new Dictionary<int, uint>();

    private bool _depleted;

    public void zcj()
    {
        _absorbedByPlayer.Clear();
        _depleted = false;
    }

    public uint zck(int playerId, FasterList<Block> hits)
    {
        if (_depleted || hits == null)
            return 0u;

        uint absorbed = 0u;
        for (int i = 0; i < hits.Count; i++)
        {
            if (hits[i].shield > 0)
                absorbed += (uint)hits[i].shield;
        }

        uint total;
        _absorbedByPlayer.TryGetValue(playerId, out total);
        _absorbedByPlayer[playerId] = total + absorbed;

        return absorbed;
    }

    public void zcl()
    {
        _depleted = true;
    }
}
