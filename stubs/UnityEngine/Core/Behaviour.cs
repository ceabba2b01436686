// Stand-in for the Unity engine's Behaviour.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (isDestroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    LifecycleActivate();
                }
                else
                {
                    LifecycleDeactivate();
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
        }

        internal override bool isEnabledForEngine
        {
            get { return m_Enabled; }
        }
    }
}
