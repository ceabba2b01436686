internal interface SoundFadeSettings
{
    float GetTotalFadeTime();
    float GetTotalRampUpTime();

    float __n172cf689ee67480c216d24ca() { return GetTotalRampUpTime(); }
    float __n4b506da94742a863a73ac3ba() { return GetTotalFadeTime(); }
}
