// Stand-in for Steamworks' SteamFriends.
namespace Steamworks
{
    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
            SteamAPI.TestIfInitialized();
            SteamAPI.Post(new GameOverlayActivated_t { m_bActive = 1 });
        }
    }
}
