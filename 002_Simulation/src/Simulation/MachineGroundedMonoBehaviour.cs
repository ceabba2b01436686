/*
 * Stores a grounded flag behind the explicit IGroundedState getter and setter; it starts as false.
 */
using UnityEngine;

namespace Simulation
{
	internal class MachineGroundedMonoBehaviour:MonoBehaviour,IGroundedState
	{
		bool _isGrounded;

		bool IGroundedState.GetToggle()
		{
			return _isGrounded;
		}

		void IGroundedState.SetToggle(bool value)
		{
			_isGrounded = value;
		}
	}
}
