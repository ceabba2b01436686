internal sealed class TargetScale
{
    public readonly float ChunkSize;
    public readonly float ChunkSizeInverted;
    public readonly float cellSize;
    public readonly float halfDetectionSize;

    public TargetScale(float chunkSize)
    {
        ChunkSize = chunkSize;
        ChunkSizeInverted = 1f / chunkSize;
        cellSize = chunkSize;
        halfDetectionSize = chunkSize * 0.5f;
    }
}
