/*
 * Same nested map shape as the destroyed-cubes component, under the same property name.
 */
using System.Collections.Generic;

namespace Simulation.SinglePlayer
{
	public interface IHealedCubesBonusComponent
	{
		Dictionary<int, Dictionary<uint, uint>> cachedDestroyedCubes { get; }
	}
}
