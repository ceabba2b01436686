// Stand-in for the Unity engine's MsgType.
namespace UnityEngine.Networking
{
    public class MsgType
    {
        public const short Connect = 32;
        public const short Disconnect = 33;
        public const short Error = 34;    }
}
