// Stand-in for the Unity engine's Cursor.
namespace UnityEngine
{
    public class Cursor
    {
        public static bool visible { get; set; } = true;

        public static CursorLockMode lockState { get; set; }

        public static Texture2D texture { get; private set; }

        public static Vector2 hotspot { get; private set; }

        public static CursorMode cursorMode { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
            Cursor.cursorMode = cursorMode;
        }
    }
}
