internal interface SoundPlaybackState
{
    bool[] GetIsJetLevelPlaying();
    bool[] GetLastJetState();
    float[] GetLastRamp();
    float[] GetPlayStopTimePerLevel();
}
