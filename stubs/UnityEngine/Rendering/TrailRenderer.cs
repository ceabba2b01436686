// Stand-in for the Unity engine's TrailRenderer.
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;

        public float startWidth { get; set; } = 1f;

        public float endWidth { get; set; } = 1f;

        public Color startColor { get; set; } = Color.white;

        public Color endColor { get; set; } = Color.white;

        public bool autodestruct { get; set; }

        public float minVertexDistance { get; set; } = 0.1f;

        public void Clear()
        {
        }
    }
}
