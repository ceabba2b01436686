// Stand-in for the Unity engine's CursorMode.
namespace UnityEngine
{
    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }
}
