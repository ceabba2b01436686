// Stand-in for the Unity engine's ParticleSystemRenderer.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh { get; set; }
    }
}
