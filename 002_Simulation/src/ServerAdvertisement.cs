/*
 * Network server advertisement holding a room name, host name, port and external IP. Serialize and
 * Deserialize convert it to and from bytes with BinaryWriter and BinaryReader. The two must read
 * and write the fields in the same order.
 */
using System.IO;

internal sealed class ServerAdvertisement : SerializableBase
{
    string m_RoomName;
    string m_HostName;
    uint m_Port;
    string m_ExternalIp;

    /// <summary>
    /// Construction from bytes is passed to the base class.
    /// </summary>
    public ServerAdvertisement (byte[] val)
        : base(val)
    {}

    public ServerAdvertisement (string roomName, string hostName, uint port)
    {
        setRoomName(roomName);
        setHostName(hostName);
        setPort(port);
        // The external IP is taken from Unity's network player, not from the caller.
        setExternalIp(UnityEngine.Network.player.externalIP);
    }

    void setRoomName (string a)
    {
        m_RoomName = a;
    }

    public string GetRoomName ()
    {
        return m_RoomName;
    }

    void setHostName (string a)
    {
        m_HostName = a;
    }

    public string GetHostName ()
    {
        return m_HostName;
    }

    void setPort(uint a)
    {
        m_Port = a;
    }

    public uint GetPort ()
    {
        return m_Port;
    }

    void setExternalIp (string a)
    {
        m_ExternalIp = a;
    }

    public string GetExternalIp()
    {
        return m_ExternalIp;
    }

    /// <summary>
    /// Writes length-prefixed strings, with the port as a four-byte unsigned integer. BinaryWriter
    /// throws if any of the string fields is null.
    /// </summary>
    public override byte[] Serialize ()
    {
        using(MemoryStream buffer = new MemoryStream())
        using(BinaryWriter writer = new BinaryWriter(buffer))
        {
            // The field order here is room, host, port, IP, and Deserialize must read them back in
            // that order.
            writer.Write(GetRoomName());
            writer.Write(GetHostName());
            writer.Write(GetPort());  
            writer.Write(GetExternalIp());       
            return buffer.ToArray();
        }
    }

    /// <summary>
    /// Reads the fields back in the order Serialize wrote them. Bytes that are truncated or in
    /// another layout make BinaryReader throw.
    /// </summary>
    public override void Deserialize (byte[] val)
    {
        using(MemoryStream memoryStream = new MemoryStream(val))
        using(BinaryReader reader = new BinaryReader(memoryStream))
        {
            setRoomName(reader.ReadString());
            setHostName(reader.ReadString());
            setPort(reader.ReadUInt32());
            setExternalIp(reader.ReadString());
        }
    }
}
