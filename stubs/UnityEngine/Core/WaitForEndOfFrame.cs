// Stand-in for the Unity engine's WaitForEndOfFrame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
