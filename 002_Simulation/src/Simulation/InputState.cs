using UnityEngine;

namespace Simulation
{
	public class InputState : MonoBehaviour
	{
		public float forwardAxis;
		public float horizontalAxis;
	}
}
