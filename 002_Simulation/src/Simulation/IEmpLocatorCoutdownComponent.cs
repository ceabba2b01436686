/*
 * Component contract with a read-only countdown float and a read-write countdownTimer float.
 */
using Svelto.ECS.Legacy;

namespace Simulation
{
	public interface IEmpLocatorCoutdownComponent
	{
		float countdown { get; }

		float countdownTimer { get; set; }
	}
}
