/*
 * Holds one clan member's name, membership status, rank info, role, online state and season XP,
 * and exposes the flags that the clan member list sorting interface reads. FromHashtable builds an
 * entry from a Photon Hashtable read under fixed string keys. Every field except Name can be
 * changed later through its setter.
 */
using ExitGames.Client.Photon;

internal sealed class ClanMemberEntry : SocialServiceLayer.IClanMemberListSortingData
{
    public readonly string Name;
    private MembershipStatus _membershipStatus;
    private FeatureToggle _rankInfo;
    private ClanRole _role;
    private bool _isOnline;
    private int _seasonXp;

    public ClanMemberEntry(string name, MembershipStatus membershipStatus, FeatureToggle rankInfo, ClanRole role, bool isOnline, int seasonXp)
    {
        Name = name;
        SetMembershipStatus(membershipStatus);
        SetRankInfo(rankInfo);
        SetRole(role);
        SetIsOnline(isOnline);
        SetSeasonXp(seasonXp);
    }

    /// <summary>
    /// OnlineStatus, IsInvited, IsLeader and IsOfficer are computed from the stored fields on each
    /// read, so they follow any later setter call.
    /// </summary>
    public bool OnlineStatus
    {
        get { return GetIsOnline(); }
    }

    public bool IsInvited
    {
        get { return GetMembershipStatus() == MembershipStatus.Invited; }
    }

    public bool IsLeader
    {
        get { return GetRole() == ClanRole.Leader; }
    }

    public bool IsOfficer
    {
        get { return GetRole() == ClanRole.Officer; }
    }

    /// <summary>
    /// Each value is cast straight from the table, so an entry of the wrong type throws an
    /// InvalidCastException instead of getting a default.
    /// </summary>
    public static ClanMemberEntry FromHashtable(Hashtable data)
    {
        string name = (string)data[ObfuscatedStrings.GetString(1517147517)];
        MembershipStatus membershipStatus = (MembershipStatus)(int)data[ObfuscatedStrings.GetString(1517147500)];
        bool enabled = (bool)data[ObfuscatedStrings.GetString(1517074101)];
        // The priority key is read only when the rank flag is false; a true flag gives
        // FeatureToggle(true, 0) without touching that key.
        int priority = enabled ? 0 : (int)data[ObfuscatedStrings.GetString(1517074050)];
        ClanRole role = (ClanRole)(int)data[ObfuscatedStrings.GetString(1517147486)];
        bool isOnline = (bool)data[ObfuscatedStrings.GetString(1517147473)];
        int seasonXp = (int)data[ObfuscatedStrings.GetString(1517147456)];
        return new ClanMemberEntry(name, membershipStatus, new FeatureToggle(enabled, priority), role, isOnline, seasonXp);
    }

    public MembershipStatus GetMembershipStatus()
    {
        return _membershipStatus;
    }

    public void SetMembershipStatus(MembershipStatus value)
    {
        _membershipStatus = value;
    }

    public FeatureToggle GetRankInfo()
    {
        return _rankInfo;
    }

    public void SetRankInfo(FeatureToggle value)
    {
        _rankInfo = value;
    }

    public ClanRole GetRole()
    {
        return _role;
    }

    public void SetRole(ClanRole value)
    {
        _role = value;
    }

    public bool GetIsOnline()
    {
        return _isOnline;
    }

    public void SetIsOnline(bool value)
    {
        _isOnline = value;
    }

    /// <summary>
    /// Season XP is read through a property but written with SetSeasonXp.
    /// </summary>
    public int SeasonXP
    {
        get { return _seasonXp; }
    }

    public void SetSeasonXp(int value)
    {
        _seasonXp = value;
    }
}
