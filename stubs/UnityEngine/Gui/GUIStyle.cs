// Stand-in for the Unity engine's GUIStyle.
namespace UnityEngine
{
    public class GUIStyle
    {
        public string name;

        public static GUIStyle none
        {
            get { return new GUIStyle(); }
        }

        public GUIStyle()
        {
            name = "";
        }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
        }

        public static implicit operator GUIStyle(string str)
        {
            return new GUIStyle { name = str };
        }
    }
}
