/*
 * Weapon mount orientation. MountVertical is 0, so it is the default-initialized value.
 */
namespace Simulation.Hardware.Weapons
{
	public enum MountMode
	{
		MountVertical,
		MountHorizontal,
		None
	}
}
