// Stand-in for the Unity engine's Network.
namespace UnityEngine
{
    public class Network
    {
        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(); }
        }
    }
}
