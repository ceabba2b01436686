/*
 * Social service request under operation code 40 with no parameters. On response it drops the
 * cached clan info and the clan member cache before the base class handles the response.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using System.Collections.Generic;

internal sealed class ResetProfileRequest : SocialRequestBase, IServiceRequest, IAnswerOnComplete, LeaveClanRequest
{
    public ResetProfileRequest() : base(ObfuscatedStrings.GetString(1517150100), ObfuscatedStrings.GetString(1517150073), (byte)0)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 40;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = this.GetOperationCode()
        };
    }

    protected override void HandleResponse(OperationResponse response)
    {
        SocialCache.clanInfo = null;
        // Assigns a fresh empty dictionary rather than null, so code reading clanCache afterwards
        // finds it empty.
        SocialCache.clanCache = new Dictionary<string, ClanMemberEntry>();
        base.HandleResponse(response);
    }
}
