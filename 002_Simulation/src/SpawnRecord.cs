/// <summary>
/// Read-only record of a spawn, holding slot, level and timestamp, set once in the constructor.
/// </summary>
internal sealed class SpawnRecord
{
	public readonly int slot;
	public readonly int level;
	public readonly long timestamp;

	public SpawnRecord(long timestamp, int slot, int level)
	{
		this.slot = slot;
		this.timestamp = timestamp;
		this.level = level;
	}
}
