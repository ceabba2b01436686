// Stand-in for the Unity engine's Screen.
namespace UnityEngine
{
    public sealed class Screen
    {
        private static int s_width = 1280;
        private static int s_height = 720;
        private static int s_refreshRate = 60;

        public static int width
        {
            get { return s_width; }
        }

        public static int height
        {
            get { return s_height; }
        }

        public static bool fullScreen { get; set; }

        public static float dpi
        {
            get { return 96f; }
        }

        public static int sleepTimeout { get; set; }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = s_width, height = s_height, refreshRate = s_refreshRate }; }
        }

        public static Resolution[] resolutions
        {
            get { return new Resolution[] { currentResolution }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen, 0);
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            s_width = System.Math.Max(width, 1);
            s_height = System.Math.Max(height, 1);
            if (preferredRefreshRate > 0)
            {
                s_refreshRate = preferredRefreshRate;
            }
            fullScreen = fullscreen;
        }
    }
}
