/*
 * Requests a clan's details by name and rebuilds the shared social cache from the reply.
 * BuildOperationRequest sends the injected name under key 31 with operation code 36. ParseResponse
 * reads the member hashtables (key 36), the rating (51), the name and second string (31, 32) and
 * the clan type (34), and replaces SocialCache's clan members, rating and info. It also resets the
 * result cache.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using SocialServiceLayer;
using Svelto.ServiceLayer;

internal sealed class ClanInfoRequest3 : ServiceOperationBase<ClanMemberSnapshot>, IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanMemberSnapshot>, IClanInfoRequest2
{
    public ClanInfoRequest3() : base(ObfuscatedStrings.GetString(1517148019), ObfuscatedStrings.GetString(1517147983), 0)
    {
    }

    /// <summary>
    /// Must run before the request is built, otherwise a null name is sent under key 31.
    /// </summary>
    public void Inject(string clanName)
    {
        this._clanName = clanName;
    }

    protected override byte GetOperationCode()
    {
        return 36;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
        dictionary.Add((byte)31, _clanName);
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = dictionary
        };
    }

    protected override ClanMemberSnapshot ParseResponse(OperationResponse operation)
    {
        // Direct indexing and casts throw if the reply lacks a key or holds another type.
        Hashtable[] array_members = (Hashtable[])((Dictionary<byte, object>)operation.Parameters)[36];
        ClanMemberEntry[] platoommembers = new ClanMemberEntry[array_members.Length];
        int counter = 0;
        
        while (counter < array_members.Length)
        {
            Hashtable properties = array_members[counter];
            platoommembers[counter] = ClanMemberEntry.FromHashtable(properties);
            counter++;
        }
        
        float rating = (float)((Dictionary<byte, object>)operation.Parameters)[51];

        // The member count comes from the array length, not from any value in the reply.
        ClanInfo claninfo = new ClanInfo((string)((Dictionary<byte, object>)operation.Parameters)[31],
                                         (string)((Dictionary<byte, object>)operation.Parameters)[32],
                                         (ClanType)((int)((Dictionary<byte, object>)operation.Parameters)[34]),
                                         platoommembers.Length
                                         );
        
        // The member cache is a new dictionary. Add throws on a duplicate member name, before the
        // rating and info below are stored.
        SocialCache.clanCache = new Dictionary<string, ClanMemberEntry>();
        
        for (int i = 0; i < platoommembers.Length; i++)
        {
            ClanMemberEntry member = platoommembers[i];
            SocialCache.clanCache.Add(member.Name, member);
        }
        
        SocialCache.clanRating = new float?(rating);
        SocialCache.clanInfo = claninfo;
        // Result entries are discarded each time clan info is reloaded.
        SocialCache.resultCache = new Dictionary<string, ResultEntry>();
        
        return new ClanMemberSnapshot(claninfo, platoommembers, rating);
    }
    
    private string _clanName;
}
