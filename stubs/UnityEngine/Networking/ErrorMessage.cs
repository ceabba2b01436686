// Stand-in for the Unity engine's ErrorMessage.
namespace UnityEngine.Networking.NetworkSystem
{
    public class ErrorMessage : MessageBase
    {
        public int errorCode;
    }
}
