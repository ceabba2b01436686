// Stand-in for Steamworks' SteamUser.
namespace Steamworks
{
    public static class SteamUser
    {
        public static CSteamID GetSteamID()
        {
            SteamAPI.TestIfInitialized();
            return CSteamID.Nil;
        }

        public static uint GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
        {
            SteamAPI.TestIfInitialized();
            pcbTicket = 0;
            return 0;
        }
    }
}
