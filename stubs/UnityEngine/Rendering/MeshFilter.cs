// Stand-in for the Unity engine's MeshFilter.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private bool m_Instanced;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set
            {
                m_Mesh = value;
                m_Instanced = false;
            }
        }

        internal override void OnCloned()
        {
            if (m_Instanced && m_Mesh != null)
            {
                m_Mesh = m_Mesh.Copy();
            }
        }

        public Mesh mesh
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Mesh = m_Mesh != null ? m_Mesh.Copy() : new Mesh();
                    m_Instanced = true;
                }
                return m_Mesh;
            }
            set { sharedMesh = value; }
        }
    }
}
