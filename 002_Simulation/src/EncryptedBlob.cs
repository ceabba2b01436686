/// <summary>
/// Value type bundling a name, a protocol string and two byte arrays. The constructor keeps
/// references to the arrays rather than copies.
/// </summary>
internal struct EncryptedBlob
{
    public string Name;
    public byte[] PlayerId;
    public byte[] Properties;
    public string Protocol;

    public EncryptedBlob(
        string name,
        byte[] playerId,
        byte[] properties,
        string protocol
    )
    {
        this.Name = name;
        this.PlayerId = playerId;
        this.Protocol = protocol;
        this.Properties = properties;
    }
}
