/*
 * Read-only owner id, owner machine id and team flag for an EMP locator.
 */
using Svelto.ECS.Legacy;

namespace Simulation
{
	public interface IEmpLocatorOwnerComponent
	{
		int ownerId { get; }

		int ownerMachineId { get; }

		bool isOnMyTeam { get; }
	}
}
