// Stand-in for the Unity engine's YieldInstruction.
namespace UnityEngine
{
    public class YieldInstruction
    {
        public virtual bool KeepWaiting
        {
            get { return false; }
        }
    }
}
