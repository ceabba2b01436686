/*
 * A service request sent as operation code 41 with the username under parameter key 1. When
 * answered, it removes that username's entry from the cached clan map and returns the remaining
 * entries as an array. The response content is not read.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

sealed class ItemsRequest2 : 
    ServiceOperationBase<ClanMemberEntry[]>, 
    IServiceRequest,
    IServiceRequest<string>,
    IAnswerOnComplete<ClanMemberEntry[]>,
    IItemsRequest
{
    private string username;

    public ItemsRequest2() : 
        base(ObfuscatedStrings.GetString(1517150495), 
             ObfuscatedStrings.GetString(1517150457), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 41;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        var parameters = new Dictionary<byte, object>();
        parameters.Add((byte)1, username);
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = parameters };
    }

    protected override ClanMemberEntry[] ParseResponse(OperationResponse response)
    {
        if (SocialCache.clanCache.ContainsKey(username))
        {
            SocialCache.clanCache.Remove(username);
        }
        return DictionaryCollectionExtensions.ToArray(SocialCache.clanCache.Values);
    }

    /// <summary>
    /// Injects this instance.
    /// </summary>
    public void Inject(string username)
    {
        // Set this before the request is built, because building and parsing both read it.
        this.username = username;
    }
}
