/*
 * Tallies blocks per cube type, skipping the chassis and cosmetic categories, and keeps the
 * tallies in a CubeTypeCounts dictionary. CountAndApply builds a fresh tally and hands it to the
 * allocator. IncrementCounts and DecrementCounts adjust an existing tally as blocks come and go.
 * HasAtMostOneCube tests the tally's total.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;

internal sealed class CubeCounter {
 public CubeCounter()
 {
 }

 public void CountAndApply(int targetId, TargetType targetType, FasterList<Block> blocks, ICubeAllocator allocator, TargetLinkIndex linkIndex)
 {
  CubeTypeCounts counts = new CubeTypeCounts();
  for (int i = 0; i < blocks.Count; i++) {
   Block block = blocks[i];
   if (!this.IsCountedCategory(block.GetPersistentCubeData().category)) {
    continue;
   }
   CubeTypeID cubeType = block.GetPersistentCubeData().cubeType;
   // A missing key is set to 0 first, because ++ through the indexer reads before it writes and
   // would otherwise throw KeyNotFoundException.
   if (!counts.countsByType.ContainsKey(cubeType)) {
    counts.countsByType[cubeType] = 0;
   }
   counts.countsByType[cubeType]++;
  }
  allocator.aaoq(targetType, targetId, counts);
 }

 public void DecrementCounts(FasterList<Block> blocks, CubeTypeCounts counts)
 {
  for (int i = 0; i < blocks.Count; i++) {
   Block block = blocks[i];
   if (!this.IsCountedCategory(block.GetPersistentCubeData().category)) {
    continue;
   }
   // There is no key check here, so every counted block passed in must already have a key in
   // counts or the indexer throws KeyNotFoundException. Counts can reach zero or below, but their
   // keys stay in the dictionary.
   counts.countsByType[block.GetPersistentCubeData().cubeType]--;
  }
 }

 public void IncrementCounts(FasterList<Block> blocks, CubeTypeCounts counts)
 {
  for (int i = 0; i < blocks.Count; i++) {
   Block block = blocks[i];
   if (!this.IsCountedCategory(block.GetPersistentCubeData().category)) {
    continue;
   }
   CubeTypeID cubeType = block.GetPersistentCubeData().cubeType;
   if (!counts.countsByType.ContainsKey(cubeType)) {
    counts.countsByType[cubeType] = 0;
   }
   counts.countsByType[cubeType]++;
  }
 }

 public bool HasAtMostOneCube(CubeTypeCounts counts)
 {
  int total = 0;
  Dictionary<CubeTypeID, int>.Enumerator enumerator = counts.countsByType.GetEnumerator();
  while (enumerator.MoveNext()) {
   KeyValuePair<CubeTypeID, int> entry = enumerator.Current;
   // Stops as soon as the running sum passes 1, so {A:1, B:1} returns false at B. An empty
   // dictionary, or one whose entries are all zero, returns true.
   if ((total += entry.Value) > 1) {
    return false;
   }
  }
  return true;
 }

 private bool IsCountedCategory(CubeCategory category)
 {
  return category != CubeCategory.Chassis && category != CubeCategory.Cosmetic;
 }

 internal sealed class CubeTypeCounts {
  public Dictionary<CubeTypeID, int> countsByType;

  public CubeTypeCounts()
  {
   this.countsByType = new Dictionary<CubeTypeID, int>();
  }
 }
}
