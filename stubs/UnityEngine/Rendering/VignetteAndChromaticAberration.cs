// Stand-in for the Unity standard assets' VignetteAndChromaticAberration image effect.
namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour
    {
        public float intensity = 0.036f;

        public float chromaticAberration = 0.2f;
    }
}
