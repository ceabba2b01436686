internal interface LaunchTimer
{
    float launchTime { get; }
    float GetLifetime();
}
