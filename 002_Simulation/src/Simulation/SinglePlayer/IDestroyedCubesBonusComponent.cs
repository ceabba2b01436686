/*
 * Getter-only nested map: an int key leads to a uint-to-uint dictionary.
 */
using System.Collections.Generic;

namespace Simulation.SinglePlayer
{
	public interface IDestroyedCubesBonusComponent
	{
		Dictionary<int, Dictionary<uint, uint>> cachedDestroyedCubes { get; }
	}
}
