using System.Collections.Generic;
using Simulation.SinglePlayer;

internal sealed class TargetComponent : IDestroyedCubesBonusComponent
{
	Dictionary<int, Dictionary<uint, uint>> IDestroyedCubesBonusComponent.cachedDestroyedCubes
	{
		get
		{
			return this.cachedDestroyedCubes;
		}
	}

	private Dictionary<int, Dictionary<uint, uint>> cachedDestroyedCubes = new Dictionary<int, Dictionary<uint, uint>>();
}
