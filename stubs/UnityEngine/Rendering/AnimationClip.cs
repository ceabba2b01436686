// Stand-in for the Unity engine's AnimationClip.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }

        public WrapMode wrapMode { get; set; }

        public bool legacy { get; set; } = true;

        public AnimationClip()
        {
            name = "";
        }

        public void SampleAnimation(GameObject go, float time)
        {
        }
    }
}
