// Stand-in for the Unity engine's Projector.
namespace UnityEngine
{
    public sealed class Projector : Behaviour
    {
        public Material material { get; set; }

        public float nearClipPlane { get; set; } = 0.1f;

        public float farClipPlane { get; set; } = 100f;

        public float fieldOfView { get; set; } = 30f;

        public float aspectRatio { get; set; } = 1f;

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 2f;

        public int ignoreLayers { get; set; }
    }
}
