/*
 * Keeps one Rigidbody reference; SetRigidbody writes the field that the IRigidbodyHolder property
 * reads.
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

		Rigidbody IRigidbodyHolder.rb { get { return _rigidbody; } }
	}
}
