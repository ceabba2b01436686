/*
 * Holds a Rigidbody reference, set in the inspector, as an IComponent.
 */
using UnityEngine;
using Svelto.IoC;
using Svelto.ES.Legacy;

namespace Simulation
{
	internal sealed class LocalPlayerRigidbody : MonoBehaviour, IComponent
	{
		public Rigidbody rb;
	}
}
