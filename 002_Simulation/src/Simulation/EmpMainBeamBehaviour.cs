using UnityEngine;

namespace Simulation
{
	public sealed class EmpMainBeamBehaviour : MonoBehaviour
	{
	}
}
