/*
 * Handles the lobby's EnterBattle event. It reads the room, map, game mode, network config and key
 * material from numbered event parameters. From the seat hashtables it builds per-player data,
 * connectivity status, clan info and platoon membership. It then stores all of this in
 * SessionCache and broadcasts a SessionDataBundle to listeners. Each event overwrites the
 * SessionCache fields and replaces unlockedIds with a fresh set.
 */
using System;
using System.Collections.Generic;
using LobbyServiceLayer.Photon;
using Svelto.DataStructures;

sealed class EnterBattleEventHandler : LobbyEventRequestBase<SessionDataBundle>,
IEventListener,
IEventHandler3<SessionDataBundle>,
IEnterBattleEventHandler
{
    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.EnterBattle;
    }

    protected override void OnEventReceived(ExitGames.Client.Photon.EventData operation)
    {
        var parameters = operation.Parameters;

        // These casts require each parameter to be present with exactly this type; a failure
        // throws before anything is written to SessionCache.
        var battleRoomId = (string) parameters[(byte) 6];
        var battleVersion = (int) parameters[(byte) 7];
        var mapName = (string) parameters[(byte) 8];
        var gameModeType = (GameModeType) (int) parameters[(byte) 1];
        var initialHumansSeats = (ExitGames.Client.Photon.Hashtable[]) parameters[(byte) 5];
        var playersData = new Dictionary<string, PlayerDataDependency>(initialHumansSeats.Length);

        SessionCache.unlockedIds = new HashSet<int>();

        var readonlyPlayersConnectivityStatus =
            new Dictionary<string, FeatureToggle>();

        var readonlyPlayersClanData = new Dictionary<string, SocialServiceLayer.ClanInfo>();

        var playersPlatoons = new Dictionary<string, List<string>>();

        foreach (var playerStartingData in initialHumansSeats)
        {
            var currentProperty = playerStartingData;

            var userName = currentProperty[ObfuscatedStrings.GetString(1517074114)].ToString();
            var nickname = currentProperty[ObfuscatedStrings.GetString(1517089031)].ToString();
            var avatar = (byte[]) currentProperty[ObfuscatedStrings.GetString(1517089015)];
            var forgeSteamID =
                (byte[]) currentProperty[ObfuscatedStrings.GetString(1517088997)];
            var partyLeader = currentProperty[ObfuscatedStrings.GetString(1517088981)].ToString();
            var playerId = Convert.ToInt32(currentProperty[ObfuscatedStrings.GetString(1517088971)]);
            var isBot = Convert.ToBoolean(currentProperty[ObfuscatedStrings.GetString(1517088958)]);
            var titles = (int[]) currentProperty[ObfuscatedStrings.GetString(1517088943)];
            var country = currentProperty[ObfuscatedStrings.GetString(1517088921)].ToString();
            var rank = Convert.ToInt32(currentProperty[ObfuscatedStrings.GetString(1517088911)]);

            var isConnected = (bool) currentProperty[ObfuscatedStrings.GetString(1517074101)];
            // Reconnect attempts are read only for disconnected players; connected players get 0
            // and need not carry that key.
            var reconnectAttemptsLeft = isConnected == false
                ? (int) currentProperty[ObfuscatedStrings.GetString(1517074050)]
                : 0;

            // Dictionary.Add throws on a repeated user name, both here and in playersData.
            readonlyPlayersConnectivityStatus.Add(userName
                , new FeatureToggle(isConnected, reconnectAttemptsLeft));

            if (currentProperty.ContainsKey(ObfuscatedStrings.GetString(1517088897)))
            {
                var clanId = (string) currentProperty[ObfuscatedStrings.GetString(1517088897)];
                // Only the first clan entry per user is kept, recorded with an empty name, Closed
                // type and 1.
                if (!readonlyPlayersClanData.ContainsKey(userName))
                    readonlyPlayersClanData.Add(userName,
                        new SocialServiceLayer.ClanInfo(clanId, string.Empty
                            , SocialServiceLayer.ClanType.Closed, 1));
            }

            // A player whose party leader is someone else is grouped under that leader's name; the
            // leader comparison ignores case, but the platoon keys do not.
            if (!string.IsNullOrEmpty(partyLeader) &&
                string.Compare(userName, partyLeader, StringComparison.OrdinalIgnoreCase) != 0)
            {
                if (!playersPlatoons.ContainsKey(partyLeader)) playersPlatoons.Add(partyLeader, new List<string>());

                playersPlatoons[partyLeader].Add(userName);
            }

            playersData.Add(userName
                , new PlayerDataDependency(userName
                    , nickname
                    , avatar
                    , (uint) playerId
                    , isBot
                    , country
                    , rank
                    , titles
                    , forgeSteamID));

            if (!SessionCache.unlockedIds.Contains(playerId))
                SessionCache.unlockedIds.Add(playerId);
            // The seat matching the signed-in user, compared case-insensitively, stores its player
            // id in SessionCache.score.
            if (userName.ToUpper() == Authentication.User.Instance().Username.ToUpper())
                SessionCache.score = playerId;
        }

        // Each platoon gets its leader added when the leader is seated, is sorted, and is keyed by
        // its first name, so platoon ids follow name order rather than seat order. For example,
        // leader b with members a and c becomes [a, b, c] under key a, and leader d with e becomes
        // [d, e] under d, giving ids 0 and 1.
        var sortBPlatoonID = new SortedList<string, List<string>>();
        using (var enu = playersPlatoons.GetEnumerator())
            while (enu.MoveNext())
            {
                var el = enu.Current;
                if (playersData.ContainsKey(el.Key)) el.Value.Add(el.Key);
                el.Value.Sort();

                sortBPlatoonID.Add(el.Value[0], el.Value);
            }

        // Players in no platoon are not assigned an id here.
        var platoonID = 0;
        foreach (var platoonstuff in sortBPlatoonID)
        {
            foreach (var playerInPlatoon in platoonstuff.Value)
                playersData[playerInPlatoon].PlatoonId = platoonID;
            ++platoonID;
        }

        // The same timestamp is stored in the cache and passed into the result message.
        SessionCache.lastSync = DateTime.UtcNow;

        var networkConfigData = (ExitGames.Client.Photon.Hashtable) parameters[(byte) 23];
        var config = new NetworkConfig(networkConfigData);
        SessionCache.NetworkSettings = config;

        var msg = new PlayerDataResult(battleRoomId, battleVersion
            , mapName, gameModeType
            , SessionCache.lastSync, config);

        SessionCache.sessionKey = battleRoomId;
        SessionCache.roomSlot = battleVersion;
        SessionCache.region = mapName;
        SessionCache.gameMode = gameModeType;

        SessionCache.publicKey = (byte[]) parameters[(byte) 10];
        SessionCache.signature = (byte[]) parameters[(byte) 9];
        SessionCache.PlayerDependencies = new ReadOnlyDictionary<string, PlayerDataDependency>(playersData);

        SessionCache.CubeDefinitions =
            new ReadOnlyDictionary<string, FeatureToggle>(readonlyPlayersConnectivityStatus);

        SessionCache.SetClanInfos(new ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo>(readonlyPlayersClanData));

        // The bundle carries the same connectivity and clan dictionaries that were just cached.
        var dependency = new SessionDataBundle(
            new ReadOnlyDictionary<string, PlayerDataDependency>(playersData)
            , msg
            , SessionCache.CubeDefinitions
            , SessionCache.GetClanInfos());
        Broadcast(dependency);
    }
}
