// Stand-in for Fabric's EventAction.
namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound,
        PlayEvent,
        StopEvent,
        PlayAudio,
        FadeInSound,
        FadeOutSound
    }
}
