using UnityEngine;

namespace Simulation
{
	internal sealed class SuspensionStretch : MonoBehaviour
	{
		Transform _target;
		float _restLength;
		Vector3 _restScale;

		public void InitialiseStretch(Transform target)
		{
			_target = target;
			_restScale = transform.localScale;
			_restLength = target != null ? Vector3.Distance(transform.position, target.position) : 0f;
		}

		void LateUpdate()
		{
			if (_target == null || _restLength <= 0f)
				return;
			float length = Vector3.Distance(transform.position, _target.position);
			Vector3 scale = _restScale;
			scale.z = _restScale.z * length / _restLength;
			transform.localScale = scale;
		}
	}
}
