/*
 * Empty marker component with no data or behaviour of its own.
 */
using UnityEngine;

namespace Simulation
{
	internal class MachineCenter : MonoBehaviour
	{
	}
}
