internal interface SpinTargetComponent2
{
    string spinLoopAudioEvent { get; }
}
