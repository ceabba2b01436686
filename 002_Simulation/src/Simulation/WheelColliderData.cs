using UnityEngine;

namespace Simulation
{
	internal sealed class WheelColliderData
	{
		public Transform wheelObj;
		public Transform wheelColliderTransform;
		public WheelCollider wheelCollider;
		public float radius;
		public float suspensionDistance;
	}
}
