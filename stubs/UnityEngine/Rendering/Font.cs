// Stand-in for the Unity engine's Font.
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font()
        {
            name = "";
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material { get; set; }

        public int fontSize { get; set; }
    }
}
