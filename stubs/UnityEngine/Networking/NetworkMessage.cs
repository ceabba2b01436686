// Stand-in for the Unity engine's NetworkMessage.
namespace UnityEngine.Networking
{
    public class NetworkMessage
    {
        internal MessageBase payload;

        public short msgType;

        public NetworkConnection conn;

        public int channelId;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            TMsg message = payload as TMsg;
            return message ?? new TMsg();
        }
    }
}
