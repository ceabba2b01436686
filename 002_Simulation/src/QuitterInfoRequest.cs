/*
 * Service request for operation code 3. Its response becomes a LobbyServiceLayer.QuitterInfo built
 * from a bool at parameter key 19 and an int at key 15. The unboxing casts throw if either value
 * has another type.
 */
using ExitGames.Client.Photon;

internal sealed class QuitterInfoRequest : ServiceRequestBase2<LobbyServiceLayer.QuitterInfo>, aai
{
    public QuitterInfoRequest() : 
        base(ObfuscatedStrings.GetString(1517089068), 
            ObfuscatedStrings.GetString(1517089048), 
            3)
    {
    }
        
        
    protected override byte GetOperationCode()
    {
        return 3;
    }

    protected override LobbyServiceLayer.QuitterInfo ParseResponse(OperationResponse operationResponse)
    {
        var isLocal = (bool) operationResponse.Parameters[19];
        var quitterActorNr = (int) operationResponse.Parameters[15];

        return new LobbyServiceLayer.QuitterInfo(isLocal, quitterActorNr);
    }
}
