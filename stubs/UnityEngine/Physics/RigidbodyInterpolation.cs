// Stand-in for the Unity engine's RigidbodyInterpolation.
namespace UnityEngine
{
    public enum RigidbodyInterpolation
    {
        None,
        Interpolate,
        Extrapolate
    }
}
