// Stand-in for the Unity engine's AudioSource.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
    }
}
