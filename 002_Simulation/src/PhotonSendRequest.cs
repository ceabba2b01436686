/*
 * Sends the injected squad roster as a network operation. Execute first hands the roster to the
 * network session's room, then runs the base request, whose message uses operation code 2 with the
 * owner name under key 2 and the member count under key 4. Inject must run before Execute, since
 * both steps read the roster.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

sealed class PhotonSendRequest : OperationRequestBase, IServiceRequest, IServiceRequest<SquadRoster>, IPhotonRequest
{
    SquadRoster _roster;

    public PhotonSendRequest() : base(ObfuscatedStrings.GetString(1517089068), ObfuscatedStrings.GetString(1517089594), 0) { }

    protected override byte GetOperationCode() {
        return 2;
    }

    protected override OperationRequest BuildOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object>
            {
                { 2, _roster.OwnerName() },
                { 4, _roster.MemberCount() }
            }
        };
    }

    public void Inject(SquadRoster roster)
    {
        _roster = roster;
    }

    public override void Execute()
    {
        NetworkSession.GetInstance().SetRoom(_roster);
        base.Execute();
    }
}
