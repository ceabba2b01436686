internal interface LaunchTimer
{
    float launchTime { get; }
    float GetLifetime();

    float GetLaunchTime() { return launchTime; }
    float __nccc147c882975c5e50f3eb2e() { return launchTime; }
}
