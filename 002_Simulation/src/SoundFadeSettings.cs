internal interface SoundFadeSettings
{
    float GetTotalFadeTime();
    float GetTotalRampUpTime();
}
