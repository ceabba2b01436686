// Stand-in for the Unity engine's NetworkMessage: reading a message copies the public fields of the one that was sent, by name, as the engine's generated serialisation carries them.
using System.Reflection;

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
            if (message != null || payload == null)
            {
                return message ?? new TMsg();
            }
            message = new TMsg();
            foreach (FieldInfo field in typeof(TMsg).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                FieldInfo sent = payload.GetType().GetField(field.Name, BindingFlags.Instance | BindingFlags.Public);
                if (sent != null && field.FieldType.IsAssignableFrom(sent.FieldType))
                {
                    field.SetValue(message, sent.GetValue(payload));
                }
            }
            return message;
        }
    }
}
