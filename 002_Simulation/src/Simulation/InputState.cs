using UnityEngine;

namespace Simulation
{
	internal class InputState : MonoBehaviour
	{
		public float forwardAxis;
		public float horizontalAxis;
	}
}
