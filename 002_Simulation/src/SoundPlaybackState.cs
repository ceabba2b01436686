internal interface SoundPlaybackState
{
    bool[] GetIsJetLevelPlaying();
    bool[] GetLastJetState();
    float[] GetLastRamp();
    float[] GetPlayStopTimePerLevel();

    bool[] __n076f96ed53c4c1d742207bf6() { return GetIsJetLevelPlaying(); }
    bool[] __nf389dd7e4b5f1f1a26af0cf3() { return GetLastJetState(); }
    float[] __na3d39a7f18b41b590f4fe453() { return GetPlayStopTimePerLevel(); }
    float[] __nd762b1fed70b561bbb7526b1() { return GetLastRamp(); }
}
