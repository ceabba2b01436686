// Stand-in for the Unity engine's SkinnedMeshRenderer.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }
}
