using UnityEngine;

namespace Simulation.SinglePlayer
{
    public class PathNode : MonoBehaviour
    {
    }
}
