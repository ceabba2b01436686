using System.Collections.Generic;

internal sealed class EffectSource
{
    public float timestamp;

    public EffectSource(float timestamp, List<VoxelChunkData> chunks)
    {
        this.timestamp = timestamp;
        _chunks = chunks;
    }

    public List<VoxelChunkData> GetChunks()
    {
        return _chunks;
    }

    public void AdvanceTimestamp()
    {
        timestamp += 0.001f;
    }

    readonly List<VoxelChunkData> _chunks;
}
