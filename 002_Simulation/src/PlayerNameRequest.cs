/*
 * Sends a player name to the social service as operation 45. When the response arrives, it drops
 * that name's entry from the clan cache and then hands the response to the base class. Inject must
 * set the name first.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class PlayerNameRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<string>, IPlayerNameHolder
{
    string _playerName;

    public PlayerNameRequest() : 
        base(ObfuscatedStrings.GetString(1517147884), 
            ObfuscatedStrings.GetString(1517147848), 
            0)
    {
        
    }

    protected override byte GetOperationCode() { return 45; }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> requestParams = new Dictionary<byte, object>();
        // The name is the only parameter, under key 1.
        requestParams.Add(1, _playerName);

        return new OperationRequest {OperationCode = GetOperationCode(), Parameters = requestParams};
    }

    public override void OnOperationResponse(OperationResponse response)
    {
        // Removing the entry makes the next clan lookup for this name miss the cache.
        if (SocialCache.clanCache.ContainsKey(_playerName))
            SocialCache.clanCache.Remove(_playerName);

        base.OnOperationResponse(response);
    }

    public void Inject(string playerName)
    {
        _playerName = playerName;
    }
}
