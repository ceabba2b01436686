using Svelto.DataStructures;

/// <summary>
/// Plain data holder for item slot entries, a seed and an index list, all unset until assigned.
/// </summary>
internal sealed class SpawnSnapshot {
 public FasterList<ItemSlotData> entries;
 public uint seed;
 public FasterList<int> indices;

 public SpawnSnapshot()
 {
 }
}
