// Stand-in for the Unity engine's ParticleSystemRenderer.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;

        public float velocityScale { get; set; }

        public float maxParticleSize { get; set; } = 0.5f;

        public Mesh mesh { get; set; }
    }
}
