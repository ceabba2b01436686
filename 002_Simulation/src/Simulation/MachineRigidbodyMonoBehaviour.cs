/*
 * Keeps one Rigidbody reference; SetRigidbody and the IRigidbodyHolder property both read and
 * write the same field.
 */
using UnityEngine;

namespace Simulation
{
	sealed class MachineRigidbodyMonoBehaviour:MonoBehaviour,IRigidbodyHolder
	{
		Rigidbody _rigidbody;

		public void SetRigidbody(Rigidbody rigidbody)
		{
			_rigidbody = rigidbody;
		}

		Rigidbody IRigidbodyHolder.rigidbody { get { return _rigidbody; } set { _rigidbody = value; } }
	}
}
