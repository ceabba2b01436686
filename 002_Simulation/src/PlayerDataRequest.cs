/*
 * Requests player data from the lobby service and decodes the binary reply into a dictionary keyed
 * by player name. BuildOperationRequest sends the anti-cheat user token under the
 * RequestPlayerData operation code. ParseResponse takes the byte array from the response and
 * passes it to ReadResponse, which reads a count followed by that many records. ReadPlayerResponse
 * reads each record field by field in a fixed order. Every count or length goes through ReadCount,
 * which rejects values the remaining bytes cannot hold.
 */
using EasyAntiCheat.Client;
using ExitGames.Client.Photon;
using LobbyServiceLayer.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Collections.Generic;
using System.IO;
using Utility;

sealed class PlayerDataRequest : CallbackTask<Dictionary<string, PlayerDataDependency>>, IServiceRequest, IPlayerDataRequest
{
    public PlayerDataRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517145987), 0)
    { }


    protected override byte GetOperationCode()
    {
        return (byte)LobbyOperationCode.RequestPlayerData;
    }

    protected override OperationRequest BuildOperationRequest(){
        // The anti-cheat client's raw user token is sent as Base64 text.
        string usertoken = System.Convert.ToBase64String(EasyAntiCheatClient.GetUserToken());

        var parameters = new Dictionary<byte, object>();
        parameters[(byte)LobbyParameterCode.UserToken] = usertoken;
        OperationRequest request = new OperationRequest();
        request.Parameters = parameters;

        request.OperationCode = GetOperationCode();

        return request;
    }


    protected override Dictionary<string, PlayerDataDependency> ParseResponse(OperationResponse response)
    {
        // Throws if the response lacks the player data parameter or holds another type there.
        var playerDataResponse = (byte[])response.Parameters[(byte)LobbyParameterCode.PlayerDataResponse];
        List<PlayerDataDependency> playerResponses = ReadResponse(playerDataResponse);
        Dictionary<string, PlayerDataDependency> unsortedPlayersDictionary = new Dictionary<string, PlayerDataDependency>();

        for (int i = 0; i < playerResponses.Count; i++)
        {
            // Add throws on a repeated player name, and keys here compare case-sensitively.
            unsortedPlayersDictionary.Add(playerResponses[i].PlayerName, playerResponses[i]);
        }
        return unsortedPlayersDictionary;
    }

    List<PlayerDataDependency> ReadResponse(byte[] fileContent)
    {
        List<PlayerDataDependency> playerResponses = new List<PlayerDataDependency>();

        using (MemoryStream memStream = new MemoryStream(fileContent))
        using (BinaryReader reader = new BinaryReader(memStream))
        {
            // The payload starts with an Int32 player count; an element size of 1 bounds it only
            // by the bytes left.
            int playerCount = ReadCount(reader, 1);
            for (int i = 0; i < playerCount; i++)
            {
                var playerDataResponse = ReadPlayerResponse(reader);
                playerResponses.Add(playerDataResponse);
            }
        }
        return playerResponses;
    }

    private PlayerDataDependency ReadPlayerResponse(BinaryReader reader)
    {
        // Fields are read in a fixed order: tag, name, blob, an unkept Int32, team, logged-in
        // flag, faction, level, weapon codes and stats bytes. Strings use BinaryReader's
        // length-prefixed format, and reading any field out of order misaligns every later one.
        string platoonTag = reader.ReadString();
        string playerName = reader.ReadString();
        int dataLength = ReadCount(reader, 1);

        byte[] blobData = reader.ReadBytes(dataLength);

        // The value is not kept; reading it advances four bytes so the team number lines up.
        reader.ReadInt32();

        // Read as signed, then cast to uint when the data object is built.
        int teamNumber = reader.ReadInt32();

        bool isLoggedIn = reader.ReadBoolean();
        string factionName = reader.ReadString();
        int levelNumber = reader.ReadInt32();
        // The weapon count is checked at 4 bytes per element: with 40 bytes left, 10 passes and 11
        // throws.
        int weaponArrayCount = ReadCount(reader, sizeof(int)); ;
        int[] weaponCodeArray = new int[weaponArrayCount];
        for (int i = 0; i < weaponArrayCount; i++)
        {
            weaponCodeArray[i] = reader.ReadInt32();
        }
        int statsCount = ReadCount(reader, 1);
        byte[] statsKeyshe = reader.ReadBytes(statsCount);

        PlayerDataDependency playerDataDependency = new PlayerDataDependency(platoonTag, playerName,
                                                                                 blobData, (uint) teamNumber, isLoggedIn, 
                                                                                 factionName, levelNumber,
                                                                                 weaponCodeArray, statsKeyshe);
        return playerDataDependency;
    }

    private static int ReadCount(BinaryReader reader, int elementSize)
    {
        int count = reader.ReadInt32();
        long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
        // The count must be non-negative and at most remaining bytes divided by elementSize, using
        // integer division; anything else throws InvalidDataException before any allocation.
        if (count < 0 || count > remaining / elementSize)
        {
            throw new InvalidDataException();
        }
        return count;
    }

}
