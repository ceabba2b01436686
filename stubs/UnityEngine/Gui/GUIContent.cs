// Stand-in for the Unity engine's GUIContent.
namespace UnityEngine
{
    public class GUIContent
    {
        public static GUIContent none = new GUIContent("");

        public string text;
        public Texture image;
        public string tooltip;

        public GUIContent()
        {
            text = "";
            tooltip = "";
        }

        public GUIContent(string text)
            : this(text, null, "")
        {
        }

        public GUIContent(string text, string tooltip)
            : this(text, null, tooltip)
        {
        }

        public GUIContent(Texture image)
            : this("", image, "")
        {
        }

        public GUIContent(string text, Texture image, string tooltip)
        {
            this.text = text;
            this.image = image;
            this.tooltip = tooltip;
        }

        public GUIContent(GUIContent src)
            : this(src.text, src.image, src.tooltip)
        {
        }
    }
}
