// Stand-in for the Unity engine's DynamicGI.
namespace UnityEngine
{
    public sealed class DynamicGI
    {
        public static void UpdateMaterials(Renderer renderer)
        {
        }
    }
}
