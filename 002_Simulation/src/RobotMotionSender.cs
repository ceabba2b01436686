/*
 * Serializes network snapshots and sends them as RobotMotion messages on channel 2, but only while
 * the client is connected. When it is not connected, the snapshot is dropped without any error. A
 * single message object is reused for every send.
 */
using Network;
using Network.Util;

internal sealed class RobotMotionSender : MotionSenderBase
{
    public RobotMotionSender(UnityEngine.Networking.NetworkClient networkClient)
    {
        client = networkClient;
    }

    public void SendMotion(NetworkSnapshot snapshot)
    {
        if (client.isConnected)
        {
            message.type = 0;
            message.data = snapshot.Serialize();
            client.SendByChannel(NetworkMsgType.RobotMotion, message, 2);
        }
    }

    private UnityEngine.Networking.NetworkClient client;

    private NetworkMessage message = new NetworkMessage();
}
