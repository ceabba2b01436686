// Stand-in for the Unity engine's RenderSettings.
namespace UnityEngine
{
    public sealed class RenderSettings : Object
    {
        public static float ambientIntensity { get; set; } = 1f;

        public static bool fog { get; set; }
    }
}
