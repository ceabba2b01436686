/*
 * Single read-only float range for an EMP locator component.
 */
using Svelto.ECS.Legacy;

namespace Simulation
{
	public interface IEmpLocatorRangeComponent
	{
		float range { get; }
	}
}
