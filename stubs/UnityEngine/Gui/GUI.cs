// Stand-in for the Unity engine's GUI.
namespace UnityEngine
{
    public class GUI
    {
        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;
        public static Color contentColor = Color.white;
        public static bool enabled = true;

        public static void Label(Rect position, string text)
        {
            Label(position, new GUIContent(text));
        }

        public static void Label(Rect position, GUIContent content)
        {
        }
    }
}
