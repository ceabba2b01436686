// Stand-in for the Unity engine's AnimatorStateInfo.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }
}
