/*
 * Crosshair styles, with Normal at 0 and one entry per weapon type after it.
 */
using Svelto.ECS.Legacy;

namespace Simulation.Hardware.Weapons
{
	public enum CrosshairType
	{
		Normal,
		Plasma,
		Rail,
		NanoBeam,
		Aeroflak,
		Tesla,
		RocketLauncher,
		Seeker,
		IonDistorter,
		Chaingun
	}
}
