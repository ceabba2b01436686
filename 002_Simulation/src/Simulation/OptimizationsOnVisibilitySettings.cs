using System;

namespace Simulation
{
	[Serializable]
	sealed class OptimizationsOnVisibilitySettings
	{
		public float maxCameraActivityDistance = 500f;
	}
}
