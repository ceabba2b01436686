/*
 * Debug counters for object pool activity since the last query. It also returns per-pool
 * information lists keyed by int ids or by string names.
 */
using System.Collections.Generic;

public interface IObjectPoolDebug
{
	int GetNumberOfObjectsCreatedSinceLastTime();

	int GetNumberOfObjectsReusedSinceLastTime();

	int GetNumberOfObjectsRecycledSinceLastTime();

	List<ObjectPoolDebugStructure<int>> DebugPoolInfo();

	List<ObjectPoolDebugStructure<string>> DebugNamedPoolInfo();
}
