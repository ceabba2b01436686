// Stand-in for the Unity engine's Space.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
