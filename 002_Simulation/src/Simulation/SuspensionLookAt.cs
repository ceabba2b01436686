using UnityEngine;

namespace Simulation
{
	internal sealed class SuspensionLookAt : MonoBehaviour
	{
		Transform _target;
		Transform _upReference;
		bool _inverted;

		public void InitialiseLook(Transform target, Transform upReference, bool inverted)
		{
			_target = target;
			_upReference = upReference;
			_inverted = inverted;
		}

		void LateUpdate()
		{
			if (_target == null)
				return;
			Vector3 direction = _target.position - transform.position;
			if (_inverted)
				direction = -direction;
			if (direction.sqrMagnitude > 0f)
				transform.rotation = Quaternion.LookRotation(direction, _upReference != null ? _upReference.up : Vector3.up);
		}
	}
}
