internal interface StabilityComponent
{
    string GetAudioEventName();
}
