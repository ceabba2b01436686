// Stand-in for the Unity engine's TrailRenderer.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;

        public Color startColor { get; set; } = Color.white;

        public void Clear()
        {
        }
    }
}
