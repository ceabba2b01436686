using ProtoBuf;

[ProtoContract]
internal sealed class AutoRegenHealthSettingsData
{
    [ProtoMember(1)]
    public float secondsToWaitForHeal;

    [ProtoMember(2)]
    public float secondsToFullHeal;

    public AutoRegenHealthSettingsData()
    {
    }

    public AutoRegenHealthSettingsData(byte[] serializedSettings)
    {
        AutoRegenHealthSettingsData settings = Services.ProtobufSerialization.Deserialize<AutoRegenHealthSettingsData>(serializedSettings);
        secondsToWaitForHeal = settings.secondsToWaitForHeal;
        secondsToFullHeal = settings.secondsToFullHeal;
    }

    public AutoRegenHealthSettingsData(AutoRegenHealthSettingsData other)
    {
        secondsToWaitForHeal = other.secondsToWaitForHeal;
        secondsToFullHeal = other.secondsToFullHeal;
    }
}
