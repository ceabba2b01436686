/// <summary>
/// Read-only holder pairing a clan's info with its member entries and the float time the snapshot
/// was taken.
/// </summary>
internal sealed class ClanMemberSnapshot
{
    public readonly SocialServiceLayer.ClanInfo clanInfo;
    public readonly ClanMemberEntry[] members;
    public readonly float timestamp;
    public ClanMemberSnapshot(SocialServiceLayer.ClanInfo clan, ClanMemberEntry[] clanMembers, float time)
    {
        clanInfo = clan;
        members = clanMembers;
        timestamp = time;
    }
}
