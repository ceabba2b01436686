/*
 * Sends a squad member's role change and, on success, updates the cached roster and publishes the
 * change. Inject must supply the data before the request is built.
 */
using ExitGames.Client.Photon;
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal sealed class LoadoutUpdateRequest
:   SocialRequestBase, IServiceRequest, IAnswerOnComplete, IServiceRequest<LoadoutRequestData>, IRequestPayload
{
    private LoadoutRequestData _data;

    public LoadoutUpdateRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517151225), 0)
    {
    }

    // Methods
    protected override byte GetOperationCode()
    {
        return 17;
    }

    public void Inject(LoadoutRequestData data)
    {
        this._data = data;
    }

    protected override void HandleResponse(OperationResponse response)
    {
        SocialCache.squadRoster.SetMemberRole(this._data.memberName, this._data.role);
        // Subscribers receive the result of Clone() rather than the cached roster object itself.
        GlobalEventHub.Instance().Publish<LoadoutChangedEvent, SquadRoster>((SquadRoster) SocialCache.squadRoster.Clone());
    }

    protected override OperationRequest BuildOperationRequest()
    {
        // Only the role is sent, under key 3. The member name is used locally when the response
        // arrives.
        return new OperationRequest { OperationCode = this.GetOperationCode(), Parameters = new Dictionary<byte, object> { { 3, this._data.role } } };
    }
}
