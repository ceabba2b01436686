/*
 * Read-only Transform of an EMP locator component.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation
{
	public interface IEmpLocatorTransformComponent
	{
		Transform empLocatorTransform { get; }
	}
}
