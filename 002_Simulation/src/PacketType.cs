/// <summary>
/// Base type whose subclasses each report a one-byte packet identifier.
/// </summary>
internal abstract class PacketType
{
    public abstract byte GetPacketId();
}
