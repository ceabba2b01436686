internal sealed class ServerStatusData
{
    public readonly int banTime;
    public readonly bool easyBanned;
    public readonly int errorCode;
    public readonly int memberPermission;
    public readonly int profileMissingPart;
    public readonly int lastKickTime;
    public readonly string hatID;
    public readonly int lerpMemberStatus;

    public ServerStatusData(int banTime, bool easyBanned, int errorCode, int memberPermission, int profileMissingPart, int lastKickTime, string hatID, int lerpMemberStatus)
    {
        this.banTime = banTime;
        this.easyBanned = easyBanned;
        this.errorCode = errorCode;
        this.memberPermission = memberPermission;
        this.profileMissingPart = profileMissingPart;
        this.lastKickTime = lastKickTime;
        this.hatID = hatID;
        this.lerpMemberStatus = lerpMemberStatus;
    }
}
