// Stand-in for the Unity engine's GUIStyle.
namespace UnityEngine
{
    public class GUIStyle
    {
        public string name = "";

        public static GUIStyle none
        {
            get { return new GUIStyle(); }
        }
    }
}
