using UnityEngine;

namespace Simulation
{
	public struct GlowFloorEffectData
	{
		public int locatorId;
		public Vector3 position;
	}
}
