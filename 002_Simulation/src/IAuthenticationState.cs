using Steamworks;

internal sealed class IAuthenticationState
{
    private static IAuthenticationState _instance;

    private IAuthenticationState()
    {
    }

    public static IAuthenticationState GetInstance()
    {
        if (_instance == null)
        {
            _instance = new IAuthenticationState();
        }
        return _instance;
    }

    public bool IsSteamSession()
    {
        return SteamAPI.IsInitialized;
    }

}
