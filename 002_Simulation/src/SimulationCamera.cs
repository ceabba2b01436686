using UnityEngine;

internal sealed class SimulationCamera : MonoBehaviour
{
}
