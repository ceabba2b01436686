/*
 * Serializable tuning values for leg movement: carried mass and two speed limits.
 */
namespace Simulation {
	[System.Serializable]
	sealed class MechLegLerpMovementData {
		public float carryMass;
		public float maxLateralSpeed = 8;
		public float maxWorkingSpeed = 10;
	}
}
