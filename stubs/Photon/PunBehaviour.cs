// Stand-in for the Photon Unity Networking base behaviour, whose namespace some files import.
namespace Photon
{
    public class PunBehaviour : UnityEngine.MonoBehaviour
    {
    }
}
