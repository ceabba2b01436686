using Svelto.IoC;

internal sealed class FrameworkStateListener : LobbyStateWriterBase, IInjectionListener
{
    public void OnDependenciesInjected()
    {
        StartSaving();
    }

    protected override string GetStateName()
    {
        return GameState.Lobby.ToString();
    }
}
