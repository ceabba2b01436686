/*
 * Component contract exposing the read-only GameObject of an EMP locator.
 */
using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation
{
	public interface IEmpLocatorObjectComponent
	{
		GameObject empLocatorObject { get; }
	}
}
