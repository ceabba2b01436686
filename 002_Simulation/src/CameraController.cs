using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class CameraController : IComponent
{
	Vector3 _targetPosition;
	bool _hasTarget;

	public void agin(Vector3 targetPosition)
	{
		_targetPosition = targetPosition;
		_hasTarget = true;
	}

	public void agis()
	{
		_hasTarget = false;
	}
}
