/// <summary>
/// Subclasses supply a Photon chat event code; its value is read through a byte cast.
/// </summary>
internal abstract class ChatEventCodeBase<T0, T1>
{
    protected ChatEventCodeBase()
    {
    }

    public abstract ChatServiceLayer.Photon.ChatEventCode GetEventCode();

    public virtual int GetEventCodeValue()
    {
        return (byte)GetEventCode();
    }
}
