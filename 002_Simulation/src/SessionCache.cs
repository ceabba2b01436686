/*
 * Process-wide session values held in static fields with no locking, so every reader sees the
 * latest write. Most fields start null until set, and lastSync is stamped with the UTC time when
 * the type initializes. Clan infos are reached only through GetClanInfos and SetClanInfos.
 */
using System.Collections.Generic;
using System;

static class SessionCache
{
    public static System.Nullable<int> roomSlot = null;
    public static string sessionKey = null;
    public static string region = null;
    public static System.Nullable<GameModeType> gameMode = null;
    public static byte[] signature = null;
    public static byte[] publicKey = null;
    public static NetworkConfig NetworkSettings;
    public static Svelto.DataStructures.ReadOnlyDictionary<string, PlayerDataDependency> PlayerDependencies;
    public static Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle> CubeDefinitions;
    private static Svelto.DataStructures.ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> clanInfos;
    public static System.Nullable<int> score = null;
    public static System.Collections.Generic.HashSet<int> unlockedIds = null;
    /// <summary>
    /// Evaluated once, when the static fields are first initialized.
    /// </summary>
    public static DateTime lastSync = DateTime.UtcNow;

    public static Svelto.DataStructures.ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> GetClanInfos()
    {
        return SessionCache.clanInfos;
    }

    public static void SetClanInfos(Svelto.DataStructures.ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo> value)
    {
        SessionCache.clanInfos = value;
    }
}
