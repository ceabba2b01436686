using UnityEngine;

namespace Simulation
{
	internal sealed class TrackSuspensionItem : MonoBehaviour
	{
	}
}
