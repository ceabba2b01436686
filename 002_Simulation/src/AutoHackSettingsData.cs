using ProtoBuf;

[ProtoContract]
internal sealed class AutoHackSettingsData
{
    [ProtoMember(1)]
    public float autoHackDelaySeconds;

    [ProtoMember(2)]
    public float autoHackDurationSeconds;

    public AutoHackSettingsData()
    {
    }

    public AutoHackSettingsData(AutoHackSettingsData other)
    {
        autoHackDelaySeconds = other.autoHackDelaySeconds;
        autoHackDurationSeconds = other.autoHackDurationSeconds;
    }
}
