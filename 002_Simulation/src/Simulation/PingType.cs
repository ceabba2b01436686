/*
 * Ping kinds. MOVE_HERE is 0, so it is the default-initialized value.
 */
namespace Simulation
{
	public enum PingType
	{
		MOVE_HERE,
		GOING_HERE,
		DANGER,
		UNKNOWN
	}
}
