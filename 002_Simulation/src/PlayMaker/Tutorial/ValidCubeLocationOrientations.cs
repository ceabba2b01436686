/*
 * Orientations a tutorial cube placement can require: four quarter turns from 0 to 270 degrees, or
 * Any.
 */
using Simulation.Hardware.Weapons;

namespace PlayMaker.Tutorial
{
	public enum ValidCubeLocationOrientations
	{
		Orientation_0,
		Orientation_90,
		Orientation_180,
		Orientation_270,
		Any
	}
}
