internal interface ICooldownDurationComponent
{
    float GetDuration();
}
