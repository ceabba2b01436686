// Stand-in for the Unity engine's NetworkMessageDelegate.
namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);
}
