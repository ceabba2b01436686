// Stand-in for the Unity engine's NetworkConnection.
namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
        private float m_MaxDelay = 0.01f;

        public string address { get; internal set; } = "";

        public bool isConnected { get; internal set; }

        public void SetMaxDelay(float seconds)
        {
            m_MaxDelay = seconds;
        }
    }
}
