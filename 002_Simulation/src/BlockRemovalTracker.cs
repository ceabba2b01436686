using System.Collections.Generic;

internal sealed class BlockRemovalTracker
{
    readonly Dictionary<CubeTypeID, int> _removalsPerType = new Dictionary<CubeTypeID, int>();

    public void TrackRemoval(Block block)
    {
        int count;
        _removalsPerType.TryGetValue(block.type, out count);
        _removalsPerType[block.type] = count + 1;
    }
}
