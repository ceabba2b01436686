// Stand-in for the Unity engine's LensFlare.
namespace UnityEngine
{
    public sealed class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;

        public Color color { get; set; } = Color.white;
    }
}
