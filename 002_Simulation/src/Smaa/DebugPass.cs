/*
 * SMAA debug view selector. Off is 0, so it is the default-initialized value.
 */
namespace Smaa
{
	public enum DebugPass
	{
		Off,
		Edges,
		Weights
	}
}
