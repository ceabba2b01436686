// Stand-in for the Unity engine's NetworkClient: it connects in process to BattleServerStandIn, whatever the address.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkClient
    {
        private static readonly List<NetworkClient> s_clients = new List<NetworkClient>();

        private readonly Dictionary<short, NetworkMessageDelegate> m_handlers = new Dictionary<short, NetworkMessageDelegate>();
        private readonly NetworkConnection m_connection = new NetworkConnection();

        public NetworkClient()
        {
            serverIp = "";
            s_clients.Add(this);
        }

        public static List<NetworkClient> allClients
        {
            get { return s_clients; }
        }

        public static bool active
        {
            get { return s_clients.Count > 0; }
        }

        public string serverIp { get; private set; }

        public int serverPort { get; private set; }

        public NetworkConnection connection
        {
            get { return m_connection; }
        }

        public bool isConnected
        {
            get { return m_connection.isConnected; }
        }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler)
        {
            m_handlers[msgType] = handler;
        }

        public void Connect(string serverIp, int serverPort)
        {
            this.serverIp = serverIp;
            this.serverPort = serverPort;
            m_connection.address = serverIp;
            m_connection.isConnected = true;
            Receive(MsgType.Connect, null);
        }

        public void Disconnect()
        {
            m_connection.isConnected = false;
        }

        public bool SendByChannel(short msgType, MessageBase msg, int channelId)
        {
            if (isConnected)
            {
                BattleServerStandIn.Record(msgType, msg);
            }
            return isConnected;
        }

        public int GetRTT()
        {
            return 0;
        }

        internal void Receive(short msgType, MessageBase payload)
        {
            NetworkMessageDelegate handler;
            if (m_handlers.TryGetValue(msgType, out handler) && handler != null)
            {
                handler(new NetworkMessage { msgType = msgType, conn = m_connection, payload = payload });
            }
        }
    }
}
