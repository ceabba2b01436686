using UnityEngine;

namespace Simulation
{
	internal sealed class TankTrackGraphicsComponentImplementor : MonoBehaviour
	{
		public float wheelScrollScale = 1f;

		public void SetWheelScrollScale(float scale)
		{
			wheelScrollScale = scale;
		}
	}
}
