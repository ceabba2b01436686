// Stand-in for the battle's game server, in process: it sends connected NetworkClients what a test or the host gives it and records what they send.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public static class BattleServerStandIn
    {
        private static readonly List<KeyValuePair<short, MessageBase>> s_received = new List<KeyValuePair<short, MessageBase>>();

        public static int Send(short msgType, MessageBase message)
        {
            int sent = 0;
            foreach (NetworkClient client in new List<NetworkClient>(NetworkClient.allClients))
            {
                if (client.isConnected)
                {
                    client.Receive(msgType, message);
                    sent++;
                }
            }
            return sent;
        }

        public static IList<KeyValuePair<short, MessageBase>> ReceivedMessages()
        {
            return new List<KeyValuePair<short, MessageBase>>(s_received);
        }

        public static void Clear()
        {
            s_received.Clear();
            foreach (NetworkClient client in NetworkClient.allClients)
            {
                client.Disconnect();
            }
            NetworkClient.allClients.Clear();
        }

        internal static void Record(short msgType, MessageBase message)
        {
            s_received.Add(new KeyValuePair<short, MessageBase>(msgType, message));
        }
    }
}
