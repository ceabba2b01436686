// Stand-in for the Unity engine's RenderSettings.
namespace UnityEngine
{
    public sealed class RenderSettings : Object
    {
        public static float ambientIntensity { get; set; } = 1f;

        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

        public static bool fog { get; set; }

        public static Color fogColor { get; set; } = Color.gray;

        public static float fogDensity { get; set; } = 0.01f;
    }
}
