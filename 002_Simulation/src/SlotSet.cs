using ProtoBuf;

[ProtoContract]
internal sealed class SlotSet
{
    [ProtoMember(1)]
    public AutoHackSettingsData fallback = new AutoHackSettingsData();

    public SlotSet()
    {
    }

    public SlotSet(byte[] serializedSettings)
    {
        SlotSet settings = Services.ProtobufSerialization.Deserialize<SlotSet>(serializedSettings);
        fallback = new AutoHackSettingsData(settings.GetFallback());
    }

    public SlotSet(SlotSet other)
    {
        fallback = new AutoHackSettingsData(other.GetFallback());
    }

    public AutoHackSettingsData GetFallback()
    {
        return fallback ?? new AutoHackSettingsData();
    }
}
