// Stand-in for Steamworks' SteamUtils.
namespace Steamworks
{
    public static class SteamUtils
    {
        public static bool IsOverlayEnabled()
        {
            return SteamAPI.IsInitialized;
        }
    }
}
