/// <summary>
/// Sends Photon operation 35 with an injected clan name as parameter 1. It turns the reply into a
/// clan entry, stores that entry in the shared SocialCache.clanCache under its name, and returns an
/// array of every cached entry. SocialEventBase orders social events by the byte value of their
/// event code.
/// </summary>
internal sealed class FetchClansRequest : ServiceOperationBase<ClanMemberEntry[]>, Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<ClanMemberEntry[]>, ClanInviteRequest {
    private string _clanName;

    public FetchClansRequest() : base(ObfuscatedStrings.GetString(1517149252), ObfuscatedStrings.GetString(1517149220), 0) {
    }
    protected override byte GetOperationCode() {
        return 35;
    }
    protected override ExitGames.Client.Photon.OperationRequest BuildOperationRequest() {
        System.Collections.Generic.Dictionary<byte, object> parameters = new System.Collections.Generic.Dictionary<byte, object>();
        parameters.Add(1, _clanName);
        return new ExitGames.Client.Photon.OperationRequest(){OperationCode = GetOperationCode(), Parameters = parameters};
    }
    public void Inject(string clanName) {
        _clanName = clanName;
    }
    protected override ClanMemberEntry[] ParseResponse(ExitGames.Client.Photon.OperationResponse response) {
        string name = (string)response[1];
        bool isOpen = (bool)response[13];
        int value;
        // When flag 13 is true, parameter 14 is never read and the value is 0. Otherwise parameter
        // 14 must hold an int.
        if (isOpen) {
            value = 0;
        } else {
            value = (int)response[14];
        }
        int memberCount = (int)response[48];
        ClanMemberEntry entry = new ClanMemberEntry(name, MembershipStatus.Invited, new FeatureToggle(isOpen, value), ClanRole.Member, false, memberCount);
        // Assigning by index replaces an earlier entry with the same name instead of throwing on a
        // duplicate.
        SocialCache.clanCache[entry.Name] = entry;
        return DictionaryCollectionExtensions.ToArray<string, ClanMemberEntry>(SocialCache.clanCache.Values);
    }
}
internal abstract class SocialEventBase : WeakActionQueue {
    public abstract SocialServiceLayer.Photon.SocialEventCode GetEventCode();

    public override int GetPriority() {
        return (byte)GetEventCode();
    }
}
