// Stand-in for the Unity engine's Projector.
namespace UnityEngine
{
    public sealed class Projector : Behaviour
    {
        public Material material { get; set; }

        public float farClipPlane { get; set; } = 100f;

        public float fieldOfView { get; set; } = 30f;

        public int ignoreLayers { get; set; }
    }
}
