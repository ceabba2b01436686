// Stand-in for the Unity engine's AsyncOperation.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly int m_DoneFrame;
        private bool m_Completed;
        private System.Action m_OnDone;

        internal AsyncOperation(System.Action onDone)
        {
            m_DoneFrame = EngineLoop.EndOfFrameTarget();
            m_OnDone = onDone;
            EngineLoop.AddOperation(this);
        }

        public bool isDone
        {
            get
            {
                if (m_Completed)
                {
                    return true;
                }
                if (Time.frameCount < m_DoneFrame)
                {
                    return false;
                }
                m_Completed = true;
                System.Action onDone = m_OnDone;
                m_OnDone = null;
                if (onDone != null)
                {
                    onDone();
                }
                return true;
            }
        }

        public float progress
        {
            get
            {
                if (isDone)
                {
                    return 1f;
                }
                return Time.frameCount < m_DoneFrame ? 0f : 0.9f;
            }
        }

        public override bool KeepWaiting
        {
            get { return !isDone; }
        }
    }
}
