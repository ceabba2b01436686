// Stand-in for the Unity engine's Screen.
namespace UnityEngine
{
    public sealed class Screen
    {
        private static int s_width = 1280;
        private static int s_height = 720;

        public static int width
        {
            get { return s_width; }
        }

        public static int height
        {
            get { return s_height; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_width = System.Math.Max(width, 1);
            s_height = System.Math.Max(height, 1);
        }
    }
}
