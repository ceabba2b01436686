// Stand-in for the Unity engine's MessageBase.
namespace UnityEngine.Networking
{
    public abstract class MessageBase
    {
    }
}
