using System;
using UnityEngine;

internal sealed class AlignmentRectifierCollisionDetection : MonoBehaviour
{
	public event Action OnCollisionDetected;

	private void OnCollisionEnter(Collision collision)
	{
		if (enabled && OnCollisionDetected != null)
		{
			OnCollisionDetected();
		}
	}
}
