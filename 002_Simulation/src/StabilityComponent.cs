internal interface StabilityComponent
{
    string GetAudioEventName();
    string GetSpawnEventName();
}
