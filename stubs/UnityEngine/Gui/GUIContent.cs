// Stand-in for the Unity engine's GUIContent.
namespace UnityEngine
{
    public class GUIContent
    {
        public string text;

        public GUIContent()
        {
            text = "";
        }

        public GUIContent(string text)
        {
            this.text = text;
        }
    }
}
