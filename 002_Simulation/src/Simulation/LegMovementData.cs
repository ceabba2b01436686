using System;

namespace Simulation
{
	[Serializable]
	internal sealed class LegMovementData
	{
		public float idealHeight;
		public float idealCrouchingHeight;
		public float idealHeightRange;
		public float jumpHeight;
		public float maxUpwardsForce;
		public float upwardsDampingForce;
		public float maxDampingForce;
		public float maxLateralForce;
		public float lateralDampForce;
		public float maxLateralSpeed;
		public float maxTurningForce;
		public float maxWorkingSpeed;
		public float maxStoppedForce;
		public float maxNewStoppedForce;
		public float movingTooFastForce;
		public float swaggerForce;
	}
}
