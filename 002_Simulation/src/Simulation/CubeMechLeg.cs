using UnityEngine;

namespace Simulation
{
	internal sealed class CubeMechLeg : MonoBehaviour
	{
		public MechLegEffects legEffects = new MechLegEffects();

		public readonly CubeLeg.LegGraphics legGraphics = new CubeLeg.LegGraphics();
		public readonly CubeLeg.LegData legData = new CubeLeg.LegData();

		public Transform T;
		public Vector3 position;
		public bool isOffScreen;

		public void UpdateCachedValues()
		{
			T = transform;
			position = T.position;
		}
	}
}
