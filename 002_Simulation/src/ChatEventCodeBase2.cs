/// <summary>
/// Base for chat event handlers. Each subclass supplies its Photon chat event code, which
/// GetEventByte also exposes as a byte value.
/// </summary>
internal abstract class ChatEventCodeBase2
{
    public abstract ChatServiceLayer.Photon.ChatEventCode GetEventCode();

    protected ChatEventCodeBase2()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetEventByte()
    {
        return (byte)GetEventCode();
    }
}
