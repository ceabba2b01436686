// Stand-in for the Unity engine's HostData.
namespace UnityEngine
{
    public sealed class HostData
    {    }
}
