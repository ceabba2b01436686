// Stand-in for the Unity engine's CollisionDetectionMode.
namespace UnityEngine
{
    public enum CollisionDetectionMode
    {
        Discrete,
        Continuous,
        ContinuousDynamic
    }
}
