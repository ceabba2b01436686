using LobbyServiceLayer.Photon;

internal abstract class LobbyEventBase<TData, TResult> : EventMessageBase<TData, TResult>
{
    public abstract LobbyEventCode GetEventCode();

    public override int GetCode()
    {
        return (byte)GetEventCode();
    }
}
