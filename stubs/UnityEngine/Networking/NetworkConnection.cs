// Stand-in for the Unity engine's NetworkConnection.
namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        public int connectionId { get; internal set; } = -1;

        public string address { get; internal set; } = "";

        public bool isConnected { get; internal set; }

        public float maxDelay { get; private set; } = 0.01f;

        public void SetMaxDelay(float seconds)
        {
            maxDelay = seconds;
        }
    }
}
