// The battle scene's entry data, as the lobby and the garage leave it when a battle root starts: the servers'
// answers that the roots' start-up requests read, the robot the garage has loaded and the main camera.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public static class BattleSceneRoots
{
    static readonly string[] Roots = { "GameCompositionRoot", "GameInstaller", "AppInstaller", "GameCompositionRoot2", "GameInstaller2", "EditorContextTutorial" };

    // The lobby's EnterBattle event, received through the client's own lobby listener, as the garage receives it.
    public static void EnterBattle(params Hashtable[] seats)
    {
        new LobbyEventListener(new DependencyMappings());
        IEventBus lobby = NetworkSession.GetInstance().GetEventDispatcher();
        lobby.agcn();
        GameServerStandIn.SendEvent(new EventData
        {
            Code = (byte)LobbyServiceLayer.Photon.LobbyEventCode.EnterBattle,
            Parameters = new Dictionary<byte, object>
            {
                { 1, (int)GameModeType.TeamDeathMatch }, { 5, seats }, { 6, "room" }, { 7, 1 }, { 8, "map" },
                { 9, new byte[0] }, { 10, new byte[0] }, { 23, new Hashtable() }
            }
        });
        lobby.Service();
    }

    // A seat as the lobby sends it: the robot's cubes (a count, then each cube) and the team.
    public static Hashtable Seat(string userName, int team, byte[] robot)
    {
        return new Hashtable
        {
            { ObfuscatedStrings.GetString(1517074114), userName }, { ObfuscatedStrings.GetString(1517089031), userName },
            { ObfuscatedStrings.GetString(1517089015), robot }, { ObfuscatedStrings.GetString(1517088997), new byte[0] },
            { ObfuscatedStrings.GetString(1517088981), "" }, { ObfuscatedStrings.GetString(1517088971), team },
            { ObfuscatedStrings.GetString(1517088958), false }, { ObfuscatedStrings.GetString(1517088943), new int[0] },
            { ObfuscatedStrings.GetString(1517088921), "" }, { ObfuscatedStrings.GetString(1517088911), 1 },
            { ObfuscatedStrings.GetString(1517074101), true }
        };
    }

    // A robot of one cube of type 1: the count, then the cube's sequence, position, face and rotation.
    public static readonly byte[] OneCube = { 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0 };

    // The rival's robot: a cube of type 1 with the EMP module's cube (type 7) on top.
    static readonly byte[] EmpRobot = { 2, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 7, 0, 0, 0, 0, 1, 0, 0, 0 };

    public static void Load(string name)
    {
        Load(name, OneCube);
    }

    // The same, with the player's robot given.
    public static void Load(string name, byte[] robot)
    {
        if (System.Array.IndexOf(Roots, name) < 0)
            return;
        GameServerStandIn.RegisterResponse(129, 0, new Dictionary<byte, object> { { 149, false } }, null);
        GameServerStandIn.RegisterResponse(31, 0, new Dictionary<byte, object> { { 1, new byte[] { 1, 0, 0, 0, 255, 255, 255, 0, 0, 0, 0, 0, 0, 0 } } }, null);
        GameServerStandIn.RegisterResponse(118, 0, new Dictionary<byte, object> { { 138, new int[0] } }, null);
        GameServerStandIn.RegisterResponse(35, 0, new Dictionary<byte, object>
        {
            { 37, Services.ProtobufSerialization.Serialize(new AutoRegenHealthSettingsData { secondsToWaitForHeal = 5, secondsToFullHeal = 10 }) }
        }, null);
        GameServerStandIn.RegisterResponse(34, 0, new Dictionary<byte, object> { { 1, 0.25f }, { 2, 1 }, { 3, 1f }, { 4, 1f }, { 5, 1 } }, null);
        GameServerStandIn.RegisterResponse(43, 0, new Dictionary<byte, object>
        {
            { 45, 1 }, { 49, new byte[4] }, { 51, 0 }, { 52, new int[0] }, { 56, new int[0] }, { 59, 0 }, { 60, false }
        }, null);
        new RelationRegistrar().Create<LoadMachineMovementRequest, uint?>(null).Execute();
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        GameServerStandIn.RegisterResponse(2, 0, new Dictionary<byte, object> { { 1, new Dictionary<string, Hashtable> { { "1", new Hashtable() }, { "2", new Hashtable() }, { "7", new Hashtable() },
            { "3", new Hashtable { { (byte)CubeDataParameterCode.ItemCategory, (int)ItemCategory.PlasmaCannon }, { (byte)CubeDataParameterCode.ItemSize, (int)ItemSize.Small } } } } } }, null);
        new RelationRegistrar().Create<CubeInfoRequest>().Execute();
        GameServerStandIn.RegisterResponse(47, 0, new Dictionary<byte, object> { { 57, new Dictionary<string, Hashtable> { { EntityGroupMapper.GetGroupId(ItemCategory.PlasmaCannon, ItemSize.Small).ToString(), new Hashtable
            { { ObfuscatedStrings.GetString(1517130376), 100 }, { ObfuscatedStrings.GetString(1517130771), 0.5 }, { ObfuscatedStrings.GetString(1517132276), new[] { 1f } } } } } } }, null);
        new RelationRegistrar().Create<ICompletionTask>().Execute();
        GlobalEventHub.Instance().GetBus().Service();
        Authentication.User.Instance().Username = "player";
        new PlatformInfo().SetGameMode(GameModeType.TeamDeathMatch, "map");
        EnterBattle(Seat("player", 0, robot), Seat("rival", 1, EmpRobot));
    }
}
