// Stand-in for the Unity engine's CursorLockMode.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }
}
